/*
 * Fungus command that rotates targetObject by offset over the duration through iTween, using the
 * chosen space, easing and loop settings.
 */
using UnityEngine;
using System.Collections;

namespace Fungus
{
	[CommandInfo("iTween", 
	             "Rotate Add", 
	             "Rotates a game object by the specified angles over time.")]
	[AddComponentMenu("")]
	public class RotateAdd : iTweenCommand 
	{
		[Tooltip("A rotation offset in space the GameObject will animate to")]
		public Vector3 offset;

		[Tooltip("Apply the transformation in either the world coordinate or local cordinate system")]
		public Space space = Space.Self;

		public override void DoTween()
		{
			Hashtable tweenparams = new Hashtable();
			tweenparams.Add("name", this.tweenName);
			// iTween reads the rotation offset under the key "amount", so the offset field's value
			// is stored there.
			tweenparams.Add("amount", offset);
			tweenparams.Add("space", space);
			tweenparams.Add("time", duration);
			tweenparams.Add("easetype", easeType);
			tweenparams.Add("looptype", loopType);
			// When the rotation finishes, OniTweenComplete on this object receives this command.
			tweenparams.Add("oncomplete", "OniTweenComplete");
			tweenparams.Add("oncompletetarget", this.gameObject);
			tweenparams.Add("oncompleteparams", this);
			iTween.RotateAdd(targetObject, tweenparams);
		}
	}
}
