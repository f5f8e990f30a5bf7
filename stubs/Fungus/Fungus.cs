// Stand-in for the Fungus library's flowchart runtime: a message starts the blocks that answer it,
// and a block runs its commands in order, each Continue handing on to the next.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        public Block selectedBlock;

        /// <summary>
        /// Starts every block on this object that answers the message (Fungus's Message Received).
        /// </summary>
        public void SendFungusMessage(string message)
        {
            foreach (var block in gameObject.GetComponents<Block>().Where(b => b.message == message).ToList())
            {
                selectedBlock = block;
                block.Execute();
            }
        }
    }

    public class Block : MonoBehaviour
    {
        public string message;
        public List<Command> commandList;
        private int activeIndex = -1;

        public bool IsExecuting()
        {
            return activeIndex >= 0;
        }

        internal void Execute()
        {
            activeIndex = -1;
            Next();
        }

        internal void Continue(Command command)
        {
            if (IsExecuting() && ReferenceEquals(commandList[activeIndex], command))
            {
                Next();
            }
        }

        private void Next()
        {
            if (++activeIndex >= commandList.Count)
            {
                activeIndex = -1;
                return;
            }
            commandList[activeIndex].parentBlock = this;
            commandList[activeIndex].OnEnter();
        }
    }

    public class Command : MonoBehaviour
    {
        internal Block parentBlock;

        public virtual void OnEnter()
        {
        }

        public void Continue()
        {
            if (parentBlock != null)
            {
                parentBlock.Continue(this);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CommandInfoAttribute : Attribute
    {
        public CommandInfoAttribute(string category, string commandName, string helpText)
        {
        }
    }

    /// <summary>
    /// Starts its tween and goes on when iTween reports that tween complete.
    /// </summary>
    public abstract class iTweenCommand : Command
    {
        public GameObject targetObject;
        public string tweenName;
        public float duration = 1;
        public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;
        public iTween.LoopType loopType = iTween.LoopType.none;

        public override void OnEnter()
        {
            if (targetObject == null)
            {
                Continue();
                return;
            }
            DoTween();
        }

        public abstract void DoTween();

        protected virtual void OniTweenComplete(object param)
        {
            if (ReferenceEquals(param, this))
            {
                Continue();
            }
        }
    }
}
