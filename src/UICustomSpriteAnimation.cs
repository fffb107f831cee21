using UnityEngine;

/// <summary>
/// A sprite animation: steps the object's UISprite through the frames namePrefix_01 to
/// namePrefix_16 with the player loop, and calls onEnd when a play that doesn't loop ends.
/// </summary>
public class UICustomSpriteAnimation : MonoBehaviour
{
	const int FrameCount = 16;

	public int framesPerSecond = 30;
	public bool loop = true;
	public string namePrefix = "";

	UISprite mSprite;
	ArgCallback mOnEnd;
	int mIndex;
	float mDelta;
	bool mPlaying;

	public static UICustomSpriteAnimation Get(GameObject go)
	{
		UICustomSpriteAnimation anim = go.GetComponent<UICustomSpriteAnimation>();
		if (anim == null)
		{
			anim = go.AddComponent<UICustomSpriteAnimation>();
		}
		return anim;
	}

	public void Play(ArgCallback onEnd)
	{
		mOnEnd = onEnd;
		mIndex = 0;
		mDelta = 0f;
		mPlaying = true;
		SetFrame();
	}

	void Update()
	{
		if (!mPlaying || framesPerSecond <= 0)
		{
			return;
		}
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mPlaying && mDelta >= rate)
		{
			mDelta -= rate;
			if (mIndex + 1 < FrameCount || loop)
			{
				mIndex = (mIndex + 1) % FrameCount;
				SetFrame();
			}
			else
			{
				mPlaying = false;
				if (mOnEnd != null)
				{
					mOnEnd(gameObject);
				}
			}
		}
	}

	void SetFrame()
	{
		if (mSprite == null)
		{
			mSprite = GetComponent<UISprite>();
		}
		if (mSprite != null)
		{
			mSprite.spriteName = namePrefix + "_" + (mIndex + 1).ToString("00");
		}
	}
}
