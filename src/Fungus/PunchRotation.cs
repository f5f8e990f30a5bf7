/*
 * Fungus command that starts an iTween punch rotation on targetObject. It passes the amount,
 * space, duration, easing and loop settings to iTween in a Hashtable.
 */
using UnityEngine;
using System.Collections;

namespace Fungus
{
	[CommandInfo("iTween", 
	             "Punch Rotation", 
	             "Applies a jolt of force to a GameObject's rotation and wobbles it back to its initial rotation.")]
	[AddComponentMenu("")]
	public class PunchRotation : iTweenCommand 
	{
		[Tooltip("A rotation offset in space the GameObject will animate to")]
		public Vector3 amount;
		
		[Tooltip("Apply the transformation in either the world coordinate or local cordinate system")]
		public Space space = Space.Self;

		public override void DoTween()
		{
			Hashtable tweenparams = new Hashtable();
			// The name lets a StopTween command with the same string stop this tween.
			tweenparams.Add("name", this.tweenName);
			tweenparams.Add("amount", amount);
			tweenparams.Add("space", space);
			tweenparams.Add("time", duration);
			tweenparams.Add("easetype", easeType);
			tweenparams.Add("looptype", loopType);
			// When the tween finishes, iTween calls OniTweenComplete on this object with the
			// command itself as the argument.
			tweenparams.Add("oncomplete", "OniTweenComplete");
			tweenparams.Add("oncompletetarget", this.gameObject);
			tweenparams.Add("oncompleteparams", this);
			iTween.PunchRotation(targetObject, tweenparams);
		}
	}
}
