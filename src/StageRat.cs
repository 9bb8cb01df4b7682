/*
 * Drives one rat through coroutines: each action sets state, moves the rat along straight segments
 * with Vector3.Lerp, picks animations and ends by setting a new state that other code reads
 * through GetState. Destinations come from the GetStateDes delegate, keyed by state, position and
 * Section, or from path lists given by food, items and furniture. Base and Sky switch between the
 * grounded and flying look, and Update pulses the Act triggers only while Base is active. GoRight
 * and GoLine stop every running coroutine on this rat first, cutting short any move, rest or play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageRat : MonoBehaviour
{
	public uint ID;
	public GameObject Sky;
	public GameObject Base;
	public Animator Ani;
	private Animator ItemAni;
	public Animator EyeAni;
	public int Section;
	public bool AboveSection = false;
	private RatState state;


	/// <summary>
	/// Maps a state, current position and section to a destination; set by the first Init or
	/// InitSection and kept when the same rat is reused.
	/// </summary>
	private Func<RatState, Vector3, int, Vector3> GetStateDes;
	private float Acttime;
	private const float WaitForTrans = 1.0f;
	private const float MoveWaitMin = 14.0f;
	private const float MoveWaitMax = 21.0f;
	private const float EatTime = 6f;
	private const float PlayTime = 8f;
	private const float CloseDis = 0.2f;
	private AniState prevstate;
	public float Speed = 1;
	private float AniSpeed = 1;
	private Vector3 MoveQuVec = new Vector3();
	private void Update()
	{
		// Nothing pulses while the rat is in its Sky form.
		if (!Base.activeSelf) return;
		// Walk sets AniSpeed to 2, so the Act triggers fire about every 0.5 s instead of every
		// second.
		Acttime += Time.deltaTime * AniSpeed;
		if (Acttime > WaitForTrans) {
			Acttime = 0;
			if (ItemAni != null)
				ItemAni.SetTrigger("Act");
			Ani.SetTrigger("Act");
			EyeAni.SetTrigger("Act");
		}
	}

	/// <summary>
	/// Shows the rat grounded in StandLine state with a random rest pose, without moving it.
	/// </summary>
	public void InitStandLine() {
		state = RatState.StandLine;
		gameObject.SetActive(true);
		Base.SetActive(true);
		Sky.SetActive(false);
		AniRest();
	}

	public void InitSection(int _Section, Vector3 pos,Func<RatState, Vector3, int, Vector3> _Func)
	{
		// Only the first delegate is kept; a pooled rat ignores later ones.
		if (GetStateDes == null)
			GetStateDes = _Func;
		state = RatState.Wait;
		AboveSection = true;
		Section = _Section;
		gameObject.transform.position = pos;
		gameObject.SetActive(true);
		Base.SetActive(true);
		Sky.SetActive(false);

		AniRest();
	}

	/// <summary>
	/// Starts in the Sky form and flies to the Fly destination of _Section.
	/// </summary>
	public void Init(Func<RatState, Vector3, int, Vector3> _Func, int _Section)
	{
		if (GetStateDes == null)
			GetStateDes = _Func;
		Section = _Section;
		AboveSection = false;
		Base.SetActive(false);
		Sky.SetActive(true);
		gameObject.SetActive(true);
		Fly();
	}

	public RatState GetState() {
		return state;
	}

	public void Fly()
	{
		StartCoroutine(AsyncFly());
	}

	private Quaternion GetQuaternionFly(Vector3 Start, Vector3 End)
	{
		// MoveQuVec is a shared field whose z stays 0: a 20-degree tilt, with yaw -135 when
		// heading toward smaller or equal x and 135 otherwise.
		MoveQuVec.x = 20;
		if (Start.x >= End.x)
		{
			MoveQuVec.y = -135;
		}
		else if (Start.x < End.x)
		{
			MoveQuVec.y = 135;
		}

		return Quaternion.Euler(MoveQuVec);
	}

	private IEnumerator AsyncFly() {
		state = RatState.Fly;
		Vector3 Start = transform.position;
		Vector3 End = GetStateDes(state, transform.position, Section);
		float time = 0;
		float Distance = Vector3.Distance(Start, End);
		float Checktime = 0;
		transform.rotation = GetQuaternionFly(Start, End);
		while (time < 1)
		{
			Checktime += Time.deltaTime;
			// Progress grows by Speed / Distance per second, doubled here: Distance 4 and Speed 1
			// finish in 2 s, while the walking loops below take 4 s. If Start equals End, the
			// division gives infinity and Lerp, which clamps, lands on End in one step.
			time += Time.deltaTime * Speed / Distance * 2;
			transform.position = Vector3.Lerp(Start, End, time);
			// WaitForSeconds resumes on a later frame, so each step is about one frame and
			// deltaTime keeps the pace frame-rate independent.
			yield return new WaitForSeconds(0.001f);
		}

		Base.SetActive(true);
		// Int overload: a landing yaw from 180 to 234 degrees.
		float ranSit = UnityEngine.Random.Range(180, 235);

		transform.rotation = Quaternion.Euler(new Vector3(0, ranSit));
		Sky.SetActive(false);
		PlayAni(AniState.Sit);

		// State stays Fly through the 1 s landing pause, then becomes Wait.
		yield return new WaitForSeconds(1f);
		state = RatState.Wait;
	}

	public void ExtraFly()
	{
		StartCoroutine(AsyncExtraFly());
	}

	private IEnumerator AsyncExtraFly()
	{
		PlayAni(AniState.Walk);
		state = RatState.SectionMove;
		Vector3 Start = transform.position;
		Vector3 End = GetStateDes(state, transform.position, Section);
		float time = 0;
		float Distance = Vector3.Distance(Start, End);
		transform.rotation = GetQuaternionMove(Start, End);
		while (time < 1 && state != RatState.MoveRight)
		{

			time += Time.deltaTime * Speed / Distance;
			transform.position = Vector3.Lerp(Start, End, time);
			yield return new WaitForSeconds(0.001f);
		}

		// After arriving, rests in a random pose for 14 to 21 s before returning to Wait; state
		// stays SectionMove during the rest.
		float ran = UnityEngine.Random.Range(MoveWaitMin, MoveWaitMax);
		AniRest();
		yield return new WaitForSeconds(ran);
		if (state != RatState.MoveRight)
		{
			state = RatState.Wait;
		}
	}

	public void Move()
	{
		StartCoroutine(AsyncMove());
	}

	public void Wait()
	{
		StartCoroutine(AsyncWait());
	}

	private IEnumerator AsyncWait()
	{
		// Around marks the rat busy during the 14 to 21 s rest, after which it returns to Wait.
		state = RatState.Around;

		float ran = UnityEngine.Random.Range(MoveWaitMin, MoveWaitMax);
		AniRest();
		yield return new WaitForSeconds(ran);
		if (state != RatState.MoveRight) {
			state = RatState.Wait;
		}
	}

	private Quaternion GetQuaternionMove(Vector3 Start,Vector3 End) {
		// Yaw follows the x direction as in GetQuaternionFly; pitch is 20 when going down or level
		// in y and -20 when going up.
		if (Start.x >= End.x)
		{
			MoveQuVec.y = -135;
		}
		else if (Start.x < End.x)
		{
			MoveQuVec.y = 135;
		}

		if (Start.y >= End.y)
		{
			MoveQuVec.x = 20;
		}
		else if (Start.y < End.y)
		{
			MoveQuVec.x = -20;
		}
		return Quaternion.Euler(MoveQuVec);
	}

	private IEnumerator AsyncMove()
	{
		PlayAni(AniState.Walk);

		state = RatState.Around;
		Vector3 Start = transform.position;
		Vector3 End = GetStateDes(state, transform.position, Section);
		float time = 0;
		float Distance = Vector3.Distance(Start, End);
		transform.rotation = GetQuaternionMove(Start, End);
		while (time < 1 && state != RatState.MoveRight)
		{

			time += Time.deltaTime * Speed / Distance;
			transform.position = Vector3.Lerp(Start, End, time);
			yield return new WaitForSeconds(0.001f);
		}

		float ran = UnityEngine.Random.Range(MoveWaitMin, MoveWaitMax);
		AniRest();
		yield return new WaitForSeconds(ran);
		if (state != RatState.MoveRight)
		{
			state = RatState.Wait;
		}
	}

	public void GoRight()
	{
		StopAllCoroutines();
		StartCoroutine(AsyncGoRight());
	}

	private IEnumerator AsyncGoRight()
	{
		state = RatState.MoveRight;
		PlayAni(AniState.Walk);
		Vector3 Start = transform.position;
		Vector3 End = GetStateDes(state, transform.position, Section);
		// Only x comes from the destination, so the rat walks sideways at its current height and
		// depth.
		End.y = Start.y;
		End.z = Start.z;
		float time = 0;
		float Distance = Vector3.Distance(Start, End);
		transform.LookAt(End);
		while (time < 1)
		{

			time += Time.deltaTime * Speed / Distance;
			transform.position = Vector3.Lerp(Start, End, time);
			yield return new WaitForSeconds(0.001f);
		}

		state = RatState.WaitLine;
	}

	public void GoLine(Vector3 _Pos,LineSpot _spot)
	{
		StopAllCoroutines();
		StartCoroutine(AsyncGoLine(_Pos, _spot));
	}

	public IEnumerator AsyncGoLine(Vector3 Pos,LineSpot spot) {
		PlayAni(AniState.Walk);
		state = RatState.MoveLine;
		// The spot is given this rat before the walk starts and released with End on arrival, when
		// state becomes StandLine.
		spot.Setting(this);
		Vector3 Start = transform.position;
		float time = 0;
		float Distance = 0;
		Vector3 End = Vector3.zero;

		time = 0;
		Start = transform.position;
		End = Pos;

		Distance = Vector3.Distance(Start, End);
		transform.LookAt(End);
		while (time < 1)
		{
			time += Time.deltaTime * Speed / Distance;
			transform.position = Vector3.Lerp(Start, End, time);
			yield return new WaitForSeconds(0.001f);
		}
		state = RatState.StandLine;
		spot.End();
	}


	public IEnumerator AsyncMoveFood(List<Vector3> Paths)
	{
		// State stays Eating after the last point; nothing here changes it.
		state = RatState.Eating;
		Vector3 Start = transform.position;
		float time = 0;
		float Distance = 0;
		Vector3 End = Vector3.zero;
		PlayAni(AniState.Walk);
		for (int i = 0; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];

			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			while (time < 1)
			{
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}
		}
	}

	public void EatFood(StageFood _food)
	{
		StartCoroutine(AsyncEatFood(_food));
	}

	/// <summary>
	/// Does not set state itself; after 6 s of eating and walking the out path it ends as LeftFree
	/// or RightFree depending on food.Left.
	/// </summary>
	public IEnumerator AsyncEatFood(StageFood food)
	{
		transform.LookAt(food.gameObject.transform);
		PlayAni(AniState.Eat);
		yield return new WaitForSeconds(EatTime);

		PlayAni(AniState.Walk);
		// The food is told eating is over before the rat walks away.
		food.EatEnd();


		Vector3 Start = transform.position;
		float time = 0;
		float Distance = 0;
		Vector3 End = Vector3.zero;
		List<Vector3> Paths = food.GetOutPaths();
		for (int i = 0; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];


			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			while (time < 1)
			{
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}
		}
		if (food.Left)
		{
			state = RatState.LeftFree;
		}
		else
		{
			state = RatState.RightFree;
		}
		yield return null;
	}


	public void GoOut(List<Vector3> _Paths)
	{
		StartCoroutine(AsyncGoOut(_Paths));
	}


	private IEnumerator AsyncGoOut(List<Vector3> Paths)
	{
		PlayAni(AniState.Walk);
		state = RatState.Playing;
		Vector3 Start = transform.position;
		float time = 0;
		float Distance = 0;
		Vector3 End = Vector3.zero;
		for (int i = 0; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];

			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			while (time < 1)
			{
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}

		}
		// Out marks that the rat has finished its exit path.
		state = RatState.Out;
	}

	public void GoPlay(StageItem _item,bool _left) {
		StartCoroutine(AsyncGoPlay(_item,_left));
	}

	public void GoPlayFurni(StageFurni _item, bool _left)
	{
		StartCoroutine(AsyncGoPlayFurni(_item, _left));
	}

	private IEnumerator AsyncGoPlay(StageItem item,bool left = true)
	{
		state = RatState.Playing;
		item.SomeOnePlay();
		Vector3 Start = transform.position;
		float time = 0;
		float Distance = 0;
		Vector3 End = Vector3.zero;
		List<Vector3> Paths;
		if (left)
		{
			Paths = item.GetLeftPaths();
		}
		else {
			Paths = item.GetRightPaths();
		}
		for (int i = 0; i < Paths.Count; i++) {
			time = 0;
			Start = transform.position;
			End = Paths[i];
			
			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			float CheckDis = 0;
			while (time < 1) {
				// On the final segment the rat snaps onto End once within CloseDis (0.2), so it
				// sits exactly on the item's spot.
				if (i == Paths.Count - 1) {
					CheckDis = Vector3.Distance(transform.position, End);
					if (CheckDis < CloseDis) {
						transform.position = End;
						break;
					}
				}
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}
		}

		// CheckOnPrefab is tested on arrival, on each wait step and before PlayOut; while it is
		// false no item pose, item animator or PlayOut is used.
		if (item.CheckOnPrefab())
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, item.GetQuter(), 0));
			ItemAni = item.GetItemAnimator();
			PlayAni(item.GetAni());
		}
		time = 0;
		// Plays for up to PlayTime (8 s) of elapsed time, leaving early once CheckOnPrefab turns
		// false.
		while (time < PlayTime)
		{
			time += Time.deltaTime;
			if (!item.CheckOnPrefab())
			{
				break;
			}
			yield return new WaitForSeconds(0.001f);
		}
		if (item.CheckOnPrefab()) item.PlayOut(this);

		// Resets the item's animator before dropping it, so Update stops pulsing it.
		if (ItemAni != null) ItemAni.Play("Idle");
		ItemAni = null;
		Start = transform.position;
		time = 0;
		Distance = 0;
		End = Vector3.zero;
		Paths = item.GetOutPaths();
		PlayAni(AniState.Walk);
		// Jumps to the first out point and walks on from there, so GetOutPaths must return at
		// least one point.
		transform.position = Paths[0];
		for (int i = 1; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];
			

			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			while (time < 1)
			{
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}

		}
		state = RatState.Out;
	}

	private IEnumerator AsyncGoPlayFurni(StageFurni furni, bool left = true)
	{
		state = RatState.Playing;
		furni.SomeOnePlay();
		Vector3 Start = transform.position;
		float time = 0;
		float Distance = 0;
		Vector3 End = Vector3.zero;
		List<Vector3> Paths = furni.GetLadder();
		PlayAni(AniState.Walk);
		for (int i = 0; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];

			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			// After the first ladder point, the rat faces 180 degrees and plays Up for each
			// climbing segment.
			if (i != 0)
			{
				transform.localRotation = Quaternion.Euler(0, 180, 0);
				PlayAni(AniState.Up);
			}
			while (time < 1)
			{
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}
		}

		Paths = furni.GetPaths();
		PlayAni(AniState.Walk);
		transform.position = Paths[0];
		// Needs at least two points; the first pass has zero distance and ends at once, and the
		// last segment is jumped straight to End.
		transform.LookAt(Paths[1]);
		for (int i = 0; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];

			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			while (time < 1)
			{
				if (i == Paths.Count - 1)
				{
					transform.position = End;
					break;
				}
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}
		}

		// The furniture id read on arrival is compared on each check; a different id or a false
		// CheckOnPrefab ends play early and skips PlayOut.
		uint id = furni.GetID();
		transform.localRotation = Quaternion.Euler(new Vector3(0, furni.GetQuter(), 0));
		if (furni.CheckOnPrefab() && id == furni.GetID())
		{
			PlayAni(furni.GetAni());
		}
		time = 0;
		while (time < PlayTime)
		{
			time += Time.deltaTime;
			if (!furni.CheckOnPrefab() || id != furni.GetID())
			{
				break;
			}
			yield return new WaitForSeconds(0.001f);
		}
		if (furni.CheckOnPrefab() && id == furni.GetID()) furni.PlayOut(this);

		Start = transform.position;
		time = 0;
		Distance = 0;
		End = Vector3.zero;
		Paths = furni.GetOutPaths();
		// Leaves in the Sky form, so Update stops pulsing animations while it flies out.
		Base.SetActive(false);
		Sky.SetActive(true);
		transform.position = Paths[0];
		for (int i = 1; i < Paths.Count; i++)
		{
			time = 0;
			Start = transform.position;
			End = Paths[i];


			Distance = Vector3.Distance(Start, End);
			transform.LookAt(End);
			while (time < 1)
			{
				time += Time.deltaTime * Speed / Distance;
				transform.position = Vector3.Lerp(Start, End, time);
				yield return new WaitForSeconds(0.001f);
			}

		}
		state = RatState.Out;
	}

	public void AniRest()
	{
		// Int overload gives a yaw of 0 to 359 degrees.
		float ran = UnityEngine.Random.Range(0, 360);
		transform.localRotation = Quaternion.Euler(new Vector3(0, ran, 0));
		// ran2 is 0 to 99: 0-45 Stand (46%), 46-70 Sit (25%), 71-85 Roll (15%), 86-90 Overturn
		// (5%), 91-99 Dance (9%).
		int ran2 = UnityEngine.Random.Range(0, 100);
		if (ran2 <= 45)
		{
			PlayAni(AniState.Stand);
		}
		else if (ran2 <= 70)
		{
			PlayAni(AniState.Sit);
		}
		else if (ran2 <= 85)
		{
			PlayAni(AniState.Roll);
		}
		else if (ran2 <= 90)
		{
			PlayAni(AniState.Overturn);
		}
		else if (ran2 <= 100)
		{
			PlayAni(AniState.Dance);
		}
	}

	private void PlayAni(AniState state) {

		if (state == AniState.Walk)
		{
			AniSpeed = 2;
		}
		else {
			AniSpeed = 1;
		}
		// Clips restart only when the animation state changes; repeated calls only update
		// AniSpeed. A change also resets Acttime and puts an item animator back to its "0" clip.
		if (prevstate != state)
		{
			Acttime = 0;
			if (ItemAni != null)
				ItemAni.Play("0");
			Ani.Play(state.ToString());
			EyeAni.Play(state.ToString());
			prevstate = state;
		}
	}
}
