/*
 * Once more than a second has built up, turns every active transform in ani to 10 or -10 degrees
 * around Y, alternating each time, for a simple back-and-forth wobble.
 */
using UnityEngine;

public class StageFoodAniManager : MonoBehaviour
{
	public Transform[] ani;

	private float time = 0f;

	private bool flag = false;
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if(time > 1f)
		{
			if(flag)
			{
				for(int i=0; i < ani.Length; i++)
				{
					if(ani[i].gameObject.activeSelf)
						ani[i].localRotation = Quaternion.Euler(0f,10f,0f);
				}
			}
			else
			{
				for(int i=0; i < ani.Length; i++)
				{
					if(ani[i].gameObject.activeSelf)
						ani[i].localRotation = Quaternion.Euler(0f,-10f,0f);
				}
			}
			flag = !flag;
			time = 0f;
		}
	}
}
