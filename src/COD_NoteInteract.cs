/*
 * Lets a note be collected once: Actions passes the note object to the NoteManager, plays a sound,
 * shows text and can start a fade. Update applies timer as alpha while FadeOut lowers it, and
 * FadeOut destroys the object and its target at zero. RemoteDestroy lets another object start the
 * same fade. A PlayerPrefs key named by reference records one-shot use, and OnLevelWasLoaded reads
 * it back.
 */
using System;

[Serializable]
public class COD_NoteInteract : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject note;

	public bool hasText;

	public string text;

	public bool isDestroyed;

	public UnityEngine.GameObject target;

	public string reference;

	public bool oneShot;

	public bool targetSelf;

	public bool alphaOverride;

	private float timer;

	private bool destroy;

	private UnityEngine.GameObject noteMgr;

	private bool used;

	private UnityEngine.GameObject gameManager;

	public virtual void OnLevelWasLoaded(int level)
	{
		if (UnityEngine.PlayerPrefs.HasKey(reference))
		{
			if (UnityEngine.PlayerPrefs.GetInt(reference) == 1)
			{
				Remove();
			}
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt(reference, 0);
		}
		UnityEngine.PlayerPrefs.Save();
		Start();
	}

	public virtual void Start()
	{
		noteMgr = UnityEngine.GameObject.Find("NoteManager");
		gameManager = UnityEngine.GameObject.Find("GameManager");
		destroy = false;
		timer = 1;
	}

	public virtual void Update()
	{
		bool isVisible = true;
		if (destroy)
		{
			FadeOut();
		}
		if (target != null && !alphaOverride)
		{
			UnityEngine.Color targetColor = target.renderer.material.color;
			targetColor.a = timer;
			target.renderer.material.color = targetColor;
		}
		// This object's own alpha follows timer only when it is meant to be destroyed.
		if (isDestroyed && gameObject.GetComponent(typeof(UnityEngine.Renderer)) && renderer.enabled == isVisible && !alphaOverride)
		{
			UnityEngine.Color ownColor = renderer.material.color;
			ownColor.a = timer;
			renderer.material.color = ownColor;
		}
	}

	public virtual void Actions()
	{
		// used makes collection happen only once per load.
		if (!used)
		{
			noteMgr.SendMessage("AddNote", note);
			if (transform.GetComponent(typeof(UnityEngine.AudioSource)))
			{
				UnityEngine.AudioSource audioSource = (UnityEngine.AudioSource)transform.GetComponent(typeof(UnityEngine.AudioSource));
				// A disabled AudioSource, such as one turned off by DisableSound, stays silent.
				if (audioSource.enabled)
				{
					audio.volume = 0.01f * COD_GameManager.soundVolume;
					audio.Play();
				}
			}
			if (hasText)
			{
				gameManager.SendMessage("ChangeText", text, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			if (isDestroyed)
			{
				destroy = true;
			}
			// A paired target gets RemoteDestroy, so it fades along with this note.
			if (targetSelf)
			{
				target.SendMessage("RemoteDestroy", UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			if (oneShot)
			{
				UnityEngine.PlayerPrefs.SetInt(reference, 1);
				UnityEngine.PlayerPrefs.Save();
			}
			used = true;
		}
	}

	public virtual void RemoteDestroy()
	{
		destroy = true;
	}

	public virtual void FadeOut()
	{
		// Goes from 1 to 0 in one second.
		timer -= 1 * UnityEngine.Time.deltaTime;
		timer = UnityEngine.Mathf.Clamp(timer, 0, 1);
		if (timer == 0)
		{
			UnityEngine.Object.Destroy(gameObject);
			if (target != null)
			{
				UnityEngine.Object.Destroy(target);
			}
		}
	}

	public virtual void Remove()
	{
		if (oneShot)
		{
			if (target != null)
			{
				UnityEngine.Object.Destroy(target);
			}
			if (isDestroyed)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			// A used one-shot note that is not destroyed stays in the scene but can no longer be
			// collected.
			if (!isDestroyed)
			{
				used = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
