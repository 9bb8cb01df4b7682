/*
 * The popup that tells the player gems were received: a plain UIBase popup.
 */
public class UIGetGemPopup : UIBase
{
}
