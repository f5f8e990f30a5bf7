/*
 * Fungus command that starts an iTween scale shake on targetObject with the given amount,
 * duration, easing and loop settings.
 */
using UnityEngine;
using System.Collections;

namespace Fungus
{
	[CommandInfo("iTween", 
	             "Shake Scale", 
	             "Randomly shakes a GameObject's rotation by a diminishing amount over time.")]
	[AddComponentMenu("")]
	public class ShakeScale : iTweenCommand 
	{
		[Tooltip("A scale offset in space the GameObject will animate to")]
		public Vector3 amount;

		public override void DoTween()
		{
			Hashtable tweenparams = new Hashtable();
			tweenparams.Add("name", this.tweenName);
			tweenparams.Add("amount", amount);
			tweenparams.Add("time", duration);
			tweenparams.Add("easetype", easeType);
			tweenparams.Add("looptype", loopType);
			// When the shake ends, iTween calls OniTweenComplete on this object with this command
			// as its parameter.
			tweenparams.Add("oncomplete", "OniTweenComplete");
			tweenparams.Add("oncompletetarget", this.gameObject);
			tweenparams.Add("oncompleteparams", this);
			iTween.ShakeScale(targetObject, tweenparams);
		}
	}
}
