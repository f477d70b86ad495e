using UnityEngine;

/// <summary>
/// Sound effects that screens name by kind: the runners' start voices and the game-over sound.
/// </summary>
public enum KIND_OF_SE {
	BUTTON_TAP_1 = Common.SE_START_CHICHIMO,
	BUTTON_TAP_2 = Common.SE_START_UNITY,
	BUTTON_TAP_3 = Common.SE_START_IMAGAWASAN,
	FINISHED = Common.SE_GAMEOVER,
}

/// <summary>
/// Plays the music and sound effects by index, as Common's BGM_ and SE_ constants number them.
/// </summary>
public class GARNETORSoundManager : MonoBehaviour {
	public AudioClip[] BGM;
	public AudioClip[] SE;

	private AudioSource m_BGMSource;
	private AudioSource m_SESource;

	protected static GARNETORSoundManager instance;
	public static GARNETORSoundManager Instance {
		get {
			if (instance == null) {
				instance = (GARNETORSoundManager)FindObjectOfType(typeof(GARNETORSoundManager));
				if (instance == null) {
					Debug.LogError("GARNETORSoundManager Instance Error");
				}
			}
			return instance;
		}
	}

	void Awake() {
		m_BGMSource = gameObject.AddComponent<AudioSource>();
		m_BGMSource.loop = true;
		m_SESource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayBGM(int no) {
		m_BGMSource.clip = BGM[no];
		m_BGMSource.Play();
	}

	public void StopBGM() {
		m_BGMSource.Stop();
	}

	public void PlaySE(int no) {
		m_SESource.PlayOneShot(SE[no]);
	}
}
