/// <summary>
/// Runs a sprite character's animation as a small state machine keyed by the static State string.
/// Update keeps the sprite facing the player's direction. It also drops back to idle when the
/// pointer is over the camera's GUI layer and no clip is playing. The transition coroutines play a
/// one-shot clip, wait until it stops, then enter a looping state. Each entry point checks State
/// first, so a repeated call does not restart the current clip.
/// </summary>
[System.Serializable]
public class Musmus : UnityEngine.MonoBehaviour
{
    public tk2dAnimatedSprite animSprite;

    private bool _Die;
    public UnityEngine.AudioClip Jet_Audio;
    private float StepTime;
    private UnityEngine.GUILayer Gui;

    [System.NonSerialized]
    public static string State = "null";

    public virtual void Start()
    {
        // Start resets State because the static value can outlive an earlier object; if it were
        // still "idle", Idle below would skip playing M_Idle.
        State = "null";
        Gui = (UnityEngine.GUILayer)UnityEngine.Camera.main.GetComponent(typeof(UnityEngine.GUILayer));
        Idle();
    }

    public virtual void Update()
    {
        if (!_Die) {
            // A Direction of 1 sets yaw to 0, and any other value flips the sprite to 180.
            if (Player.Direction == 1) {
                UnityEngine.Vector3 eulerAngles = transform.eulerAngles;
                eulerAngles.y = 0;
                transform.eulerAngles = eulerAngles;
            }
            else {
                UnityEngine.Vector3 eulerAngles2 = transform.eulerAngles;
                eulerAngles2.y = 180;
                transform.eulerAngles = eulerAngles2;
            }
            // The isPlaying check lets a running transition clip finish before it is cut back to
            // idle.
            if (Gui.HitTest(UnityEngine.Input.mousePosition) && !animSprite.isPlaying()) {
                Idle();
            }
        }
    }

    public virtual void Die()
    {
        _Die = true;
    }

    public virtual System.Collections.IEnumerator RunToIdle()
    {
        // A second start of this coroutine while the clip runs, or when already idle, ends at once
        // without replaying.
        if (State != "RonToIdle") {
            if (State != "idle") {
                State = "RonToIdle";
                animSprite.Play("M_RunToIdle");
                while (animSprite.isPlaying()) yield return null;
                Idle();
                yield break;
            }
            yield break;
        }
    }

    public virtual System.Collections.IEnumerator IdleToRun()
    {
        if (State != "IdleToRun") {
            if (State != "run") {
                State = "IdleToRun";
                animSprite.Play("M_IdleToRun");
                while (animSprite.isPlaying()) yield return null;
                Run();
                yield break;
            }
            yield break;
        }
    }

    public virtual void Idle()
    {
        if (State != "idle") {
            State = "idle";
            animSprite.Play("M_Idle");
        }
    }

    public virtual void Run()
    {
        if (State != "run") {
            State = "run";
            animSprite.Play("M_Run");
        }
    }

    public virtual System.Collections.IEnumerator IdleToFoot()
    {
        if (State != "IdleToFoot") {
            if (State != "foot") {
                State = "IdleToFoot";
                // This transition plays the same M_IdleToRun clip as IdleToRun and then settles in
                // Foot.
                animSprite.Play("M_IdleToRun");
                while (animSprite.isPlaying()) yield return null;
                Foot();
                yield break;
            }
            yield break;
        }
    }

    public virtual void Foot()
    {
        if (State != "foot") {
            State = "foot";
            animSprite.Play("M_Foot");
        }
    }

    public virtual void Jump(int T)
    {
        if (State != "jump") {
            State = "jump";
            // The jet sound plays only when T is 0 and the pointer is not over the GUI layer.
            if (!Gui.HitTest(UnityEngine.Input.mousePosition) && T == 0) {
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(Jet_Audio);
            }
            animSprite.Play("M_Jump");
        }
    }

    public virtual System.Collections.IEnumerator Turbo()
    {
        // State is captured before it is overwritten. For example, "run" resumes Run afterward,
        // while "jump" matches neither idle, run nor foot and so ends in Idle.
        string OldState = State;
        if (State != "turbo") {
            State = "turbo";
            animSprite.Play("M_Turbo");
            while (animSprite.isPlaying()) yield return null;
            if (OldState == "idle") {
                Idle();
                yield break;
            }
            else if (OldState == "run") {
                Run();
                yield break;
            }
            else if (OldState != "foot") {
                Idle();
                yield break;
            }
            else {
                Foot();
                yield break;
            }
        }
    }

    public virtual void Main()
    {
        animSprite = (tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite));
    }
}
