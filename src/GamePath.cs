/*
 * Moves or spins its object along a named pattern. InitShow starts either a per-frame coroutine (a
 * spin about z, or a bounce along x or y) or a looping DOTween sequence of waypoints, all scaled
 * by speedRatio. Awake records the starting position and rotation; Reset restores them and stops
 * both kinds of motion, and ReInit, also on the inspector context menu, restarts the last path.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

 

public class GamePath : MonoBehaviour {

    /// <summary>
    /// A new sequence is created on every InitShow; coroutine paths leave it empty.
    /// </summary>
    protected Sequence seq;
    
    public float speedRatio = 1.0f;

    private Vector3 initPos;
    private Quaternion initRoate;

    private string path;

    private float rotateTime = 10.0f;
    /// <summary>
    /// Each waypoint leg lasts moveTime/speedRatio*0.4, so at speed 2 a leg takes 1 s and the
    /// doubled diagonal legs take 2 s.
    /// </summary>
    private float moveTime = 5.0f;

    /// <summary>
    /// Degrees per second and world units per second at speedRatio 1.
    /// </summary>
    private const float BaseRotation = 22.5f;
    private const float BaseMove = 0.045f;

    Vector3 tmp = new Vector3();

	// Use this for initialization
    public void Awake()
    {
        initPos = transform.position;
        initRoate = transform.localRotation;
    }
     
	// Use this for initialization
	void Start () {
      
 	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Spins about local z at 22.5*speedRatio degrees per second, so a full turn takes 16 s at
    /// speed 1 and 8 s at speed 2. It runs until Reset stops all coroutines, and yield return 1
    /// waits one frame.
    /// </summary>
    IEnumerator Obstaclepath_01()
    {
    	
		while( true)
		{
			
			tmp = transform.localEulerAngles;
			tmp.z += Time.deltaTime  * BaseRotation*speedRatio;
			transform.localEulerAngles =  tmp;
			yield return 1;
		}
    }

    /// <summary>
    /// Bounces along world x between about -0.08 and 0.08. The direction flips only after a bound
    /// is crossed, so the object can overshoot by one frame's step. At speed 1 it moves 0.045 per
    /// second, so one pass across the 0.16 span takes about 3.6 s.
    /// </summary>
    IEnumerator Boardpath_01()
    {
        int direction = 1;
        while (true)
        {
            tmp = transform.position;
            tmp.x += direction * Time.deltaTime * BaseMove*speedRatio;
            if (tmp.x > 0.08f)
            {
                direction = -1;
            }
            else if (tmp.x < -0.08f)
            {
                direction = 1;
            }
            transform.position = tmp;
            yield return 1;
        }
    }
    /// <summary>
    /// The same bounce along world y.
    /// </summary>
    IEnumerator Boardpath_02()
    {
        int direction = 1;
        while (true)
        {
            tmp = transform.position;
            tmp.y += direction * Time.deltaTime * BaseMove*speedRatio;
            if (tmp.y > 0.08f)
            {
                direction = -1;
            }
            else if (tmp.y < -0.08f)
            {
                direction = 1;
            }
            transform.position = tmp;
            yield return 1;
        }
    }

    
    /// <summary>
    /// Null or names shorter than 4 characters return false and change nothing. Any other name
    /// returns true, even an unknown one, which leaves an empty sequence. Boardpath_01 and _02 are
    /// started by string, so their method names must match the path text exactly.
    /// </summary>
    public bool InitShow(string path, float speed)
    {
        if (path == null || path.Length < 4)
            return false;
        this.speedRatio = speed;
        this.path = path;
        seq = DOTween.Sequence();
        switch (path)
		{
            case "Obstaclepath_01":
            case "Obstaclepath_02":
                StartCoroutine("Obstaclepath_01");
                break;
            case "Boardpath_01":
            case "Boardpath_02":
                StartCoroutine(path);
                break;
            case "Boardpath_03":
                // Jumps to the bottom centre, then goes left, up to the top, diagonally down-right
                // and back to the centre; Boardpath_04 is its mirror image.
                transform.position = new Vector3(0, -0.08f, initPos.z);
                seq.Append(transform.DOMoveX(-0.0928f, moveTime/speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0, 0.084f, initPos.z), moveTime/speedRatio * 2 * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0.0928f, -0.08f, initPos.z), moveTime/speedRatio * 2 * 0.4f));
                seq.Append(transform.DOMoveX(0, moveTime / speedRatio * 0.4f));
                break;
            case "Boardpath_04":
                transform.position = new Vector3(0, -0.08f, initPos.z);
                seq.Append(transform.DOMoveX(0.0928f, moveTime/speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0, 0.084f, initPos.z), moveTime/speedRatio * 2 * 0.4f));
                seq.Append(transform.DOMove(new Vector3(-0.0928f, -0.08f, initPos.z), moveTime/speedRatio * 2 * 0.4f));
                seq.Append(transform.DOMoveX(0, moveTime / speedRatio * 0.4f));
                break;
            case "Boardpath_05":
                // An eight-leg zigzag that visits both sides and returns to its start. Paths 07
                // and 06 trace the same diamond in opposite directions.
                transform.position = new Vector3(0, -0.062f, initPos.z);
                seq.Append(transform.DOMove(new Vector3(-0.048f, 0.024f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(-0.104f, -0.066f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(-0.048f, 0.024f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0f, -0.062f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0.048f, 0.024f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0.104f, -0.066f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0.048f, 0.024f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0f, -0.062f, initPos.z), moveTime / speedRatio * 0.4f));
                break;
            case "Boardpath_07":
                transform.position = new Vector3(0, -0.114f, initPos.z);
                seq.Append(transform.DOMove(new Vector3(-0.084f, -0.028f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0f, 0.054f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0.084f, -0.028f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0f, -0.114f, initPos.z), moveTime / speedRatio * 0.4f));
                break;
            case "Boardpath_06":
                transform.position = new Vector3(0, -0.114f, initPos.z);
                seq.Append(transform.DOMove(new Vector3(0.084f, -0.028f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0f, 0.054f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(-0.084f, -0.028f, initPos.z), moveTime / speedRatio * 0.4f));
                seq.Append(transform.DOMove(new Vector3(0f, -0.114f, initPos.z), moveTime / speedRatio * 0.4f));
                break;
		}
        // int.MaxValue loops make the sequence in effect endless; only Reset kills it.
        seq.SetLoops(int.MaxValue);
        return true;
        
    }
    public void Reset()
    {
        transform.position = this.initPos;
        transform.localRotation = this.initRoate;
        StopAllCoroutines();
        if (seq != null && seq.IsActive())
        {
            seq.Kill();
        }
        
    }

    [ContextMenu("Execute")]
    public void ReInit()
    {
        // Reset runs first so the old coroutines and tween are not stacked on top of the new ones;
        // if InitShow has never succeeded, path is null and nothing starts.
        Reset();
        this.InitShow(this.path, this.speedRatio);
    }

}
