/*
 * Makes an Image ignore clicks on pixels whose alpha is below AlphaThreshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButton : MonoBehaviour 
{
  public float AlphaThreshold = 0.1f;

	void Start () 
	{
    GetComponent<Image> ().alphaHitTestMinimumThreshold = this.AlphaThreshold;
	}
}
