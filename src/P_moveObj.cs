/*
 * Gives movObj a one-step move that is refused when something on the blocking layer sits at the
 * destination, a three-leg hop to any point, and ownership of the eyeView objects. Move hands the
 * travel to the inherited Smooth_move coroutine, which calls Destroy_eyeView first. jump drives
 * rb2d directly and keeps is_action and is_jump true until it lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class P_moveObj : movObj
{
    public GameObject Eye_obj;
    public List<GameObject> eyeView = new List<GameObject>();
    public bool is_jump = false;

    protected virtual void Awake(){
        base.Awake();
    }
    protected virtual bool Move (float xdir, float ydir)
    {
        Vector2 start = transform.position;
        Vector2 end = start + new Vector2(xdir, ydir);
        // start now becomes the far end of the probe, so the linecast covers only the short
        // diagonal from end to end + (0.1, 0.1) and tests the destination rather than the path.
        start = end + new Vector2(0.1f,0.1f);

        RaycastHit2D hit = Physics2D.Linecast(end, start, blockinglayer);
        if(!hit.transform)
        {
            // The true comes back as soon as the coroutine starts, while is_action is still true
            // and the object is still travelling.
            move(end);
            return true; 
        }
        else 
        {
            return false;
        }
    }
    /// <summary>
    /// Each listed object is destroyed, then the list is emptied so the next EyeView starts from
    /// nothing.
    /// </summary>
    protected override void Destroy_eyeView(){
        for(int i=0; i<eyeView.Count; i++){
            Destroy(eyeView[i]);
        }
        eyeView.Clear();
    }
    public void jump(Vector3 pos){
        StartCoroutine(jump_fun(pos));
    }
    /// <summary>
    /// The hop has three legs: up 0.2 above the start, across to 0.2 above pos, then down onto pos.
    /// Each leg ends once the squared distance is at most float.Epsilon. At the default movetime of
    /// 0.001 the speed is 1000 units per second, so at 60 frames per second any leg under about
    /// 16.7 units takes a single frame.
    /// </summary>
    IEnumerator jump_fun(Vector3 pos){
        is_action=true;
        is_jump=true;
        Vector3 move_1 = transform.position + new Vector3(0, 0.2f, 0);
        Vector3 move_2 = pos + new Vector3(0, 0.2f, 0);

        float sqrtremainingdistance;
        sqrtremainingdistance = (transform.position - move_1).sqrMagnitude;
        while(sqrtremainingdistance > float.Epsilon){
            Vector3 newposition = Vector3.MoveTowards(rb2d.position, move_1, inversemovetime * Time.deltaTime);
            rb2d.MovePosition(newposition);
            sqrtremainingdistance = (transform.position - move_1).sqrMagnitude;
            yield return null;
        }
        sqrtremainingdistance = (transform.position - move_2).sqrMagnitude;
        while(sqrtremainingdistance > float.Epsilon){
            Vector3 newposition = Vector3.MoveTowards(rb2d.position, move_2, inversemovetime * Time.deltaTime);
            rb2d.MovePosition(newposition);
            sqrtremainingdistance = (transform.position - move_2).sqrMagnitude;
            yield return null;
        }
        sqrtremainingdistance = (transform.position - pos).sqrMagnitude;
        while(sqrtremainingdistance > float.Epsilon){ 
            Vector3 newposition = Vector3.MoveTowards(rb2d.position, pos, inversemovetime * Time.deltaTime);
            rb2d.MovePosition(newposition);
            sqrtremainingdistance = (transform.position - pos).sqrMagnitude;
            yield return null;
        }
        transform.position=pos;
        is_action=false;
        is_jump=false;
    }
    public virtual void die(){
            
    }
}
