using UnityEngine;

[ExecuteInEditMode]

/// <summary>
/// 에디터 모드에서 볼 수 있도록 만든 클래스 모드의 플레이어가 0이면 Play 모델로
/// 1이면 DLL 모델로 실행이 된다 사용자 가 사용시에는 씬에서 이 클래스를 제거 시키면 에디터 이 버젼 처럼
/// 동작하게 된다.
/// </summary>
public class CSAthleteViewer : MonoBehaviour
{
	public int SelectNum;

	private CSAthlete Athlete;

	void Start () {
		Athlete = this.GetComponent<CSAthlete> ();
	}

	/// <summary>
	/// 복사된 선수를 복사하여 던져주는 역활
	/// </summary>
	public void ChangeLook () {

		// All children are removed first, last to first, so the rebuilt body and voice do not stack on old ones.
		for (int i = this.transform.childCount - 1; i >= 0; i--) {
			DestroyImmediate (this.transform.GetChild (i).gameObject);
		}

		if (Athlete) {
			Athlete.AthleteInEditor (SelectNum);
		}
	}
}
