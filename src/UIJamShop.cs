/*
 * The jam shop window: a plain UIBase popup.
 */
public class UIJamShop : UIBase
{
}
