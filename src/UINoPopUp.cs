/*
 * The "not possible" popup: a plain UIBase popup.
 */
public class UINoPopUp : UIBase
{
}
