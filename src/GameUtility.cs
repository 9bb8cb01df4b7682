using UnityEngine;



public static class ControlObject
{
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
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene.ToString());
    }
}

public static class GetLocalData
{
    public static string GetItemPrefabPath(uint id) {
        var path = "Item/";
        path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
        return path;
    }
	public static string GetFurniPrefabPath(uint id)
	{
		var path = "Furni/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetRatShotPath(uint id)
	{
		var path = "RatShot/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetItemShotPath(uint id)
	{
		var path = "ItemShot/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetFoodShotPath(uint id)
	{
		var path = "FoodShot/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetStoryShotPath(uint id)
	{
		var path = "StoryShot/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetBGShotPath(uint id)
	{
		var path = "BGShot/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetTutorialPath(int id)
	{
		var path = "Tutorial/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetBGPath(uint id)
	{
		var path = "BG/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetMapMatPath(uint id)
	{
		var path = "MapMat/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetFurniShotPath(uint id)
	{
		var path = "FurniShot/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString());
		return path;
	}
	public static string GetCartoonPath(uint id,uint Cut)
	{
		var path = "Cartoon/";
		path = HUM_StringControl.Func.PlusStrings(path, id.ToString(), "/", Cut.ToString());
		return path;
	}
}
public class MathSystem  {
    public static uint StrToUint(string _str)
    {
        return uint.Parse(_str);
    }

    public static float StrToFloat(string _str)
    {
        return float.Parse(_str, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static Vector3 GetXPytha(Vector3 vec,float angle,float OtherY) {
        Vector3 Ov = new Vector3(0, OtherY, vec.z);
        float YDis = vec.y - OtherY;
        Ov.x = vec.x + (YDis / Mathf.Tan((angle * Mathf.PI / 180.0f)));
        return Ov;
    }
    public static Vector3 GetYPytha(Vector3 vec,float angle,float OtherX) {
        Vector3 Ov = new Vector3(OtherX, 0, vec.z);
        float XDis = vec.x - OtherX;
        Ov.y = vec.y + (XDis * Mathf.Tan((angle * Mathf.PI / 180.0f)));
        return Ov;
    }
}
