/*
 * Fungus command that stops all running iTweens, then goes straight on to the next command.
 */
using UnityEngine;

namespace Fungus
{
	[CommandInfo("iTween", 
	             "Stop Tweens", 
	             "Stop all active iTweens in the current scene.")]
	[AddComponentMenu("")]
	public class StopTweens : Command 
	{
		public override void OnEnter()
		{
			iTween.Stop();
			Continue();
		}
	}
}
