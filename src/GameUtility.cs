/*
 * Static helpers: reparent a transform with reset local position and rotation, load a scene by
 * enum name, build resource path strings from a folder prefix and an id, parse numbers, and
 * intersect an angled line with a horizontal or vertical line.
 */
using UnityEngine;



public static class ControlObject
{
    /// <summary>
    /// size is applied after reparenting, so a value read before the call restores the child's
    /// previous local scale.
    /// </summary>
    public static void SetParent(Transform _parent,Transform _child,Vector3 size) {
        _child.SetParent(_parent);
        _child.localPosition = Vector3.zero;
        _child.localScale = size;
        _child.localRotation = Quaternion.identity;
    }

	public static void SetParent(Transform _parent, Transform _child, Vector3 size,Vector3 rot)
	{
		_child.SetParent(_parent);
		_child.localPosition = Vector3.zero;
		_child.localScale = size;
		_child.localRotation = Quaternion.Euler(rot);
	}
}

public class ControlScene
{
    public static void ChangeScene(Scenes scene)
    {
        // The scene name must equal the enum member's name as text.
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene.ToString());
    }
}

public static class GetLocalData
{
    public static string GetItemPrefabPath(uint id) {
        return HUM_StringControl.Func.PlusStrings("Item/", id.ToString());
    }
	public static string GetFurniPrefabPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("Furni/", id.ToString());
	}
	public static string GetRatShotPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("RatShot/", id.ToString());
	}
	public static string GetItemShotPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("ItemShot/", id.ToString());
	}
	public static string GetFoodShotPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("FoodShot/", id.ToString());
	}
	public static string GetStoryShotPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("StoryShot/", id.ToString());
	}
	public static string GetBGShotPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("BGShot/", id.ToString());
	}
	public static string GetTutorialPath(int id)
	{
		return HUM_StringControl.Func.PlusStrings("Tutorial/", id.ToString());
	}
	public static string GetBGPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("BG/", id.ToString());
	}
	public static string GetMapMatPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("MapMat/", id.ToString());
	}
	public static string GetFurniShotPath(uint id)
	{
		return HUM_StringControl.Func.PlusStrings("FurniShot/", id.ToString());
	}
	public static string GetCartoonPath(uint id,uint Cut)
	{
		return HUM_StringControl.Func.PlusStrings("Cartoon/", id.ToString(), "/", Cut.ToString());
	}
}
public class MathSystem  {
    public static uint StrToUint(string _str)
    {
        // Throws on text that is not a whole number in uint range, such as "-1".
        return uint.Parse(_str);
    }

    public static float StrToFloat(string _str)
    {
        // InvariantCulture makes a dot the decimal separator whatever the device locale, so "1.5"
        // parses as 1.5.
        return float.Parse(_str, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns the point at height OtherY on the line through vec at angle degrees: x moves by the
    /// height drop divided by tan(angle). Example: vec (0,1,0), angle 45, OtherY 0 gives (1,0,0); z
    /// is kept.
    /// </summary>
    public static Vector3 GetXPytha(Vector3 vec,float angle,float OtherY) {
        Vector3 Ov = new Vector3(0, OtherY, vec.z);
        float YDis = vec.y - OtherY;
        Ov.x = vec.x + (YDis / Mathf.Tan((angle * Mathf.PI / 180.0f)));
        return Ov;
    }
    /// <summary>
    /// Counterpart for a vertical line at OtherX: y moves by the x gap times tan(angle). Example:
    /// vec (2,0,0), angle 45, OtherX 0 gives (0,2,0).
    /// </summary>
    public static Vector3 GetYPytha(Vector3 vec,float angle,float OtherX) {
        Vector3 Ov = new Vector3(OtherX, 0, vec.z);
        float XDis = vec.x - OtherX;
        Ov.y = vec.y + (XDis * Mathf.Tan((angle * Mathf.PI / 180.0f)));
        return Ov;
    }
}
