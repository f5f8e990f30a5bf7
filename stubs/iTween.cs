// Stand-in for the iTween library: a tween lasts its time and its motion is not drawn. At its end
// RotateAdd leaves the target turned by its amount, punches and shakes leave it as it started, and
// oncomplete is sent; a looping tween starts again instead.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutQuad
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private string type;
    private string tweenName;
    private Hashtable args;
    private float startTime;

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, "punchScale", args);
    }

    public static void PunchRotation(GameObject target, Hashtable args)
    {
        Launch(target, "punchRotation", args);
    }

    public static void ShakeScale(GameObject target, Hashtable args)
    {
        Launch(target, "shakeScale", args);
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, "rotateAdd", args);
    }

    private static void Launch(GameObject target, string type, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.tweenName = args["name"] as string;
        tween.args = args;
        tween.startTime = Time.time;
    }

    private void Update()
    {
        if (Time.time - startTime < (float)args["time"] - 0.0001f)
        {
            return;
        }
        if (type == "rotateAdd")
        {
            Quaternion turn = Quaternion.Euler((Vector3)args["amount"]);
            if (args["space"] is Space && (Space)args["space"] == Space.World)
            {
                transform.rotation = turn * transform.rotation;
            }
            else
            {
                transform.localRotation = transform.localRotation * turn;
            }
        }
        if (args["looptype"] is LoopType && (LoopType)args["looptype"] != LoopType.none)
        {
            startTime = Time.time;
            return;
        }
        End();
        var target = args["oncompletetarget"] as GameObject;
        if (target != null)
        {
            target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
        }
    }

    private void End()
    {
        enabled = false;
        Destroy(this);
    }

    /// <summary>
    /// Ends every tween in the scene, with no oncomplete.
    /// </summary>
    public static void Stop()
    {
        Tweens().ForEach(t => t.End());
    }

    public static void StopByName(string name)
    {
        Tweens().FindAll(t => t.tweenName == name).ForEach(t => t.End());
    }

    private static List<iTween> Tweens()
    {
        return Engine.sceneObjects.SelectMany(o => o.components).OfType<iTween>().ToList();
    }
}
