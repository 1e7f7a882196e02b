/*
 * Wraps one Animator in static methods so other code can set its parameters and query its state
 * without holding a reference. The Animator sits in a static field assigned in Awake, so every
 * KiraraAnimator shares it and the last one to wake wins; calls made before any Awake hit a null
 * field. Setters write the IsStart, IsThrow, IsSuccess and IsReward bools and the RoSpeed and Fail
 * floats, and the queries read bools or the layer 0 state name.
 */
using UnityEngine;

public class KiraraAnimator: MonoBehaviour
{
	protected static Animator UseAnimator;
    protected static AnimatorStateInfo stateInfo;
			
	void Awake(){
		SetAnimator();
	}

	private void SetAnimator(){
        UseAnimator = gameObject.GetComponent<Animator>();
    }

    public static void StartRotate(bool start){
		UseAnimator.SetBool("IsStart",start);
	}

	public static void Throwing(bool throwIng){
		UseAnimator.SetBool("IsThrow",throwIng);
    }

    public static void Success(bool yes)
    {
        UseAnimator.SetBool("IsSuccess", yes);
    }

    public static void Reward(bool yes)
    {
        UseAnimator.SetBool("IsReward", yes);
    }

    public static void RotateSpeed(float value)
    {
        UseAnimator.SetFloat("RoSpeed", value);
    }

    public static void FailSelect(float value)
    {
        UseAnimator.SetFloat("Fail", value);
    }

	/// <summary>
	/// Clears all four bools and both floats, then jumps straight to Idle without a transition.
	/// </summary>
	public static void ResetAnimator()
	{
		StartRotate(false);
        Throwing(false);
        Success(false);
        Reward(false);
        RotateSpeed(0.0f);
        FailSelect(0.0f);
		UseAnimator.Play("Idle");
	}

	public static bool IsStart()
	{
		return UseAnimator.GetBool("IsStart");
	}

    public static bool IsRotate()
    {
        return UseAnimator.GetBool("IsRotate");
    }

    public static bool IsThrow()
	{
		return UseAnimator.GetBool("IsThrow");
	}

	public static bool IsSuccess()
	{
		return UseAnimator.GetBool("IsSuccess");
    }

    public static bool IsThrowToWatching()
    {
        stateInfo = UseAnimator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.IsName("Throw");
    }

    public static bool IsWatching()
    {
        stateInfo = UseAnimator.GetCurrentAnimatorStateInfo(0);

        return stateInfo.IsName("Watching");
    }

    public static bool IsTurnRound()
    {
        stateInfo = UseAnimator.GetCurrentAnimatorStateInfo(0);

        return stateInfo.IsName("TurnRound");
    }

    public static bool IsRotating()
    {
        stateInfo = UseAnimator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.IsName("RotateTree");
    }

	/// <summary>
	/// Despite its bool-style name, this returns the current state's normalizedTime, where 1.0
	/// means one full play of the clip.
	/// </summary>
	public static float IsPlaying()
    {
        stateInfo = UseAnimator.GetCurrentAnimatorStateInfo(0);
		return stateInfo.normalizedTime;
	}
}
