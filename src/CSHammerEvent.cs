/*
 * When it touches a collider whose name contains "BallOnGroundTrigger", the object is frozen, a
 * hit effect is spawned under the player controller, and the landing point is saved and passed to
 * the player controller.
 */
using System;
using UnityEngine;

public class CSHammerEvent : MonoBehaviour
{
    public GameObject EffectBallHit;

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.collider.gameObject.name.Contains("BallOnGroundTrigger"))
            return;

        // Making the body kinematic stops physics from moving it, so the position saved next is
        // where it touched down.
        rigidbody.isKinematic = true;

        AddBallHitEffect();

        CSPlayMode.Instance.SaveEndPoint(transform.position, true);

        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.WHISTLE);
        CSPlayerControllerScript.Instance.OnBallHitGround(transform.position);
    }

    private void AddBallHitEffect()
    {
        GameObject refObj = Instantiate(EffectBallHit) as GameObject;

        // null check for refObj
        if (refObj != null)
        {
            refObj.transform.parent = CSPlayerControllerScript.Instance.transform;
            refObj.transform.position = transform.position;
            refObj.transform.localRotation = Quaternion.identity;
        }

        // if it is the last stage, destory the hammer right after hitting ground
        if (CSGameManager.s_StageCount >= 3)
            Destroy(CSPlayerControllerScript.Instance.m_InstanceHammer);
    }
}
