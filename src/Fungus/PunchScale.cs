/*
 * Fungus command that starts an iTween punch scale on targetObject, passing its settings in a
 * Hashtable; unlike the rotation commands it passes no space setting.
 */
using UnityEngine;
using System.Collections;

namespace Fungus
{
	[CommandInfo("iTween", 
	             "Punch Scale", 
	             "Applies a jolt of force to a GameObject's scale and wobbles it back to its initial scale.")]
	[AddComponentMenu("")]
	public class PunchScale : iTweenCommand 
	{
		[Tooltip("A scale offset in space the GameObject will animate to")]
		public Vector3 amount;

		public override void DoTween()
		{
			Hashtable tweenparams = new Hashtable();
			// The name lets a StopTween command with the same string stop this tween.
			tweenparams.Add("name", this.tweenName);
			tweenparams.Add("amount", amount);
			tweenparams.Add("time", duration);
			tweenparams.Add("easetype", easeType);
			tweenparams.Add("looptype", loopType);
			// Completion comes back through OniTweenComplete on this object, with this command as
			// the argument.
			tweenparams.Add("oncomplete", "OniTweenComplete");
			tweenparams.Add("oncompletetarget", this.gameObject);
			tweenparams.Add("oncompleteparams", this);
			iTween.PunchScale(targetObject, tweenparams);
		}
	}
}
