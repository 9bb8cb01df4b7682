/*
 * The credits window shown after the last story: a plain UIBase popup.
 */
public class UI_Credit : UIBase
{
}
