/*
 * Shows a countdown number and radial fill that TimerMgr ticks once per second through
 * TimerCallBack. It plays a position tween for the last three seconds and calls an optional
 * callback on reaching zero. WaitForTime starts a run. Show, Hide and Destroy each cancel pending
 * "TimerCallBack" timers, so starting again replaces an earlier countdown.
 */
using UnityEngine;
using Client.UIScript;

namespace DiceGame
{
	public class Panel_TimeTips : Client.UIScript.UIPanel
	{
		private int						mCount = 60;
		private float					mInterval = 1;
		private Callback				mTimeFinishCallback;

		private UIInfo uiInfo = new UIInfo();
		public class UIInfo
		{
			public GameObject			Anchor;
			public GameObject			Pos;
			public UIItem				Ratio;
			public UIItem				Label;
		}
		
		public Panel_TimeTips (UIBaseWindow window, string path = "")
			: base (window, path)
		{
			//赋值
			this.View.AssignAssetsInChildren(uiInfo);
			Hide();
		}
		
		public override void Show()
		{
			base.Show();

			// HaveInstance keeps Show and Destroy from touching TimerMgr when no instance exists.
			if (Singleton<TimerMgr>.HaveInstance())
			{
				Singleton<TimerMgr>.Instance.CancelAll("TimerCallBack");
			}
		}
		
		public override void Hide()
		{
			base.Hide();
			Singleton<TimerMgr>.Instance.CancelAll("TimerCallBack");
		}
		
		public override void Destroy()
		{
			base.Destroy();
			if (Singleton<TimerMgr>.HaveInstance())
			{
				Singleton<TimerMgr>.Instance.CancelAll("TimerCallBack");
			}
		}
		
		public void WaitForTime(int timeLength = 60, Callback finishedCallback = null, int posX = 0, int posY = 0)
		{
			Show();
			uiInfo.Anchor.transform.localPosition = new Vector3(posX, posY, 0.0f);

			mCount = timeLength;
			mInterval = 1;
			mTimeFinishCallback = finishedCallback;
			
			SetLabelAndRodio(timeLength.ToString(), 1);
			Singleton<TimerMgr>.Instance.AddTimer(1, TimerCallBack, timeLength, 1);
		}
		
		void TimerCallBack()
		{
			// With mCount 60, the first tick has mInterval 1 and shows 59 with fill 59/60. The
			// sixtieth tick shows 0, invokes the callback and hides, and the label is still set to
			// "0" with an empty fill after Hide.
			float ratioValue = mInterval / mCount;
			int intValue = mCount - (int)mInterval;
			if (intValue == 0)
			{
				if (mTimeFinishCallback != null)
				{
					mTimeFinishCallback();
				}
				Hide();
			}
			
			SetLabelAndRodio(intValue.ToString(), 1 - ratioValue);
			if (intValue == 3 || intValue == 2 || intValue == 1)
			{
				RunAnimation();
			}
			mInterval++;
		}
		
		void SetLabelAndRodio(string label, float fillAmount)
		{
			uiInfo.Label.text = label;
			uiInfo.Ratio.sprite.fillAmount = fillAmount;
		}

		void RunAnimation()
		{
			TweenPosition tempTween = uiInfo.Pos.GetComponent<TweenPosition>();
			tempTween.PlayForward();
			tempTween.AddOnFinished(RunAnimationFinished);
		}

		void RunAnimationFinished()
		{
			TweenPosition tempTween = uiInfo.Pos.GetComponent<TweenPosition>();
			tempTween.ResetToBeginning();
		}
	}
}
