using UnityEngine;

/// <summary>
/// 카메라의 움직임을 관리해 주는 스크립트.
/// 캐릭터를 던지기전에 만후에 바라보거나 관전하는 부분과 그 외의 부분들에 대한 컨트롤
/// </summary>
public class CSGetCameraPosition : MonoBehaviour
{
	public Transform target;

	protected static CSGetCameraPosition instance;
	
	public static CSGetCameraPosition Instance
	{
		get
		{
			if (instance == null)
			{
				return null;
			}
			
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}

	// 위치를 잡기위한 보정 NGUI 적용
	public Vector2 V2Position () 
	{
		// Screen position of the target, so UI elements can be laid over it.
		return this.camera.WorldToScreenPoint (target.position);
	}

	// 위치를 잡기 위한 보정 NGUI 적용
	public Vector3 V3Position ()
	{
		return this.camera.WorldToScreenPoint (target.position);
	}

	// 게임시작 위치
	public void GetStartTarget ()
	{
		// Throws if no object carries the FingerMoveView tag.
		GameObject targetKeep = GameObject.FindGameObjectWithTag ("FingerMoveView");
		target = targetKeep.transform;
	}
}
