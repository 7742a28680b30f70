/*
 * Base for grid objects that glide between positions in coroutines and keep a map cell id in step
 * with map.map_instance. Smooth_move and attemp_Smoothmove drive the Rigidbody2D fetched in Awake
 * at inversemovetime units per second, holding is_action true while running. push_move claims the
 * next cell through move_by_id, then animates. MovePoint and facepoint convert between directions
 * and face numbers 0 to 5. The eye-view methods, player_eye and push_obj are empty hooks for
 * subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class movObj : MonoBehaviour
{
    public float movetime = 0.001f;
    protected Rigidbody2D rb2d;
    /// <summary>
    /// Set in Start to 1 / movetime, so it stays zero until Start runs. A movetime of 0 gives
    /// positive infinity, and every move then completes in one step.
    /// </summary>
    protected float inversemovetime;
    public bool is_action = false;
    public LayerMask blockinglayer;

    public CircleCollider2D polycoll;

    public int map_id;
    public bool is_can_move = false;
    public bool is_can_be_push = false;
    /// <summary>
    /// A face number 0 to 5 in the layout shared by MovePoint and facepoint; Smooth_move passes it
    /// to EyeView on arrival.
    /// </summary>
    public int Face; 

    public float obj_w = 0.56f;
    public float obj_h = 0.5f;

    protected virtual void Awake(){
        rb2d=GetComponent<Rigidbody2D>();
        polycoll = GetComponent<CircleCollider2D>();
    }
    protected virtual void Start()
    {
        inversemovetime = 1 / movetime;
    }

    protected void move(Vector3 end){
        StartCoroutine(Smooth_move(end));
    }
    protected void attemp_move(Vector3 end){
        StartCoroutine(attemp_Smoothmove(end));
    }

    /// <summary>
    /// mul scales the speed: mul = 2 at the default movetime gives 2000 units per second. The old
    /// eye view is destroyed before leaving. The new one is built for Face only after the snap to
    /// end, and player_eye runs before is_action clears, so anything waiting on is_action finds the
    /// new view in place.
    /// </summary>
    protected IEnumerator Smooth_move(Vector3 end, int mul = 1){
        
        is_action = true;
        Destroy_eyeView();
        float sqrtremainingdistance = (transform.position - end).sqrMagnitude;
        while(sqrtremainingdistance > float.Epsilon){
            Vector3 newposition = Vector3.MoveTowards(rb2d.position, end, mul * inversemovetime * Time.deltaTime);
            rb2d.MovePosition(newposition);
            sqrtremainingdistance = (transform.position - end).sqrMagnitude;
            yield return null;
        }
        transform.position = end;
        EyeView(Face);
        
        player_eye();
        is_action = false;
    }
    public virtual void player_eye(){
        
    }
    /// <summary>
    /// A bump: the object travels to end, then back to the position saved at the start. It finishes
    /// where it began and changes neither map_id nor the eye view.
    /// </summary>
    protected IEnumerator attemp_Smoothmove(Vector3 end){

        is_action = true;
        Vector3 player_position = transform.position;

        float sqrtremainingdistance = (transform.position - end).sqrMagnitude;
        while(sqrtremainingdistance > float.Epsilon){
            Vector3 newposition = Vector3.MoveTowards(rb2d.position, end, inversemovetime * Time.deltaTime);
            rb2d.MovePosition(newposition);
            sqrtremainingdistance = (transform.position - end).sqrMagnitude;
            yield return null;
        }
        sqrtremainingdistance = (transform.position - player_position).sqrMagnitude;
        while(sqrtremainingdistance > float.Epsilon){
            Vector3 newposition = Vector3.MoveTowards(rb2d.position, player_position, inversemovetime * Time.deltaTime);
            rb2d.MovePosition(newposition);
            sqrtremainingdistance = (transform.position - player_position).sqrMagnitude;
            yield return null;
        }
        transform.position = player_position;
        is_action = false;
    }
    /// <summary>
    /// Sorts the direction from playerPosition to position into six 60-degree sectors bounded by dy
    /// = ±0.577·dx (0.577 ≈ tan 30°): 3 right, 2 upper right, 1 upper left, 0 left, 5 lower left, 4
    /// lower right, matching facepoint. Example: dx = 1, dy = 0.2 gives 3; dx = 1, dy = 1 fails the
    /// first three tests and gives 2. The result stays -1 when dx is 0 or the point lies exactly on
    /// a boundary.
    /// </summary>
    protected virtual int MovePoint(Vector3 position, Vector3 playerPosition)
    {
        int point = -1;
        if(((position.y - playerPosition.y) > -0.577f * (position.x - playerPosition.x)) && ((position.y - playerPosition.y) < 0.577f * (position.x - playerPosition.x)))
        {
            point = 3;
        }
        else if(((position.y - playerPosition.y) > 0.577f * (position.x - playerPosition.x)) && ((position.y - playerPosition.y) < -0.577f * (position.x - playerPosition.x)))
        {
            point = 0;
        }
        else if((position.y - playerPosition.y) > -0.577f * (position.x - playerPosition.x) && position.x < playerPosition.x)
        {
            point = 1;
        }
        else if((position.y - playerPosition.y) > 0.577f * (position.x - playerPosition.x) && position.x > playerPosition.x)
        {
            point = 2;
        }
        else if((position.y - playerPosition.y) < 0.577f * (position.x - playerPosition.x) && position.x < playerPosition.x)
        {
            point = 5;
        }
        else if((position.y - playerPosition.y) < -0.577f * (position.x - playerPosition.x) && position.x > playerPosition.x)
        {
            point = 4;
        }

        return point;
    }
    /// <summary>
    /// Returns the offset to the neighbour on a face: ±obj_w sideways for 0 and 3, and ±obj_w/2
    /// with ±obj_h for the diagonals, a hexagonal layout. Any other face, such as -1 from
    /// MovePoint, gives the zero vector.
    /// </summary>
    protected Vector3 facepoint(int face){
        Vector3 pos=new Vector3(0, 0, 0);
        switch(face){
            case (0):
                pos = new Vector3(-obj_w, 0, 0);
                break;
            case (1):
                pos = new Vector3(-obj_w/2, +obj_h, 0);

                break;
            case (2):
                pos = new Vector3(+obj_w/2, +obj_h, 0);
                break;
            case (3):
                pos = new Vector3(+obj_w, 0, 0);
                break;
            case (4):
                pos = new Vector3(+obj_w/2, -obj_h, 0);
                break;
            case (5):
                pos = new Vector3(-obj_w/2, -obj_h, 0);
                break;

        }
        return pos;
    }
    public delegate void move_even(Vector3 end);
    /// <summary>
    /// Polls every 0.1 s, so a caller yielding on it resumes up to 0.1 s after is_action clears.
    /// </summary>
    protected virtual IEnumerator wait_end_action(){
        
        while(is_action){
            yield return new WaitForSeconds(.1f);
        }
        is_action=false;
    }
    /// <summary>
    /// Looks up the cell beside map_id on face and returns false with nothing changed if is_move
    /// rejects it. If the cell passes is_move only with move_flag true, update_map_id_by_die is
    /// called for the current cell and map_id is kept. Otherwise the map records the move and
    /// map_id becomes next_id. Both true paths set is_can_move.
    /// </summary>
    public virtual bool move_by_id(int face, bool move_flag){
        int next_id = map.map_instance.get_map_id_by_face(map_id, face);
        if(map.map_instance.is_move(next_id, move_flag)){
            if(move_flag && map.map_instance.is_move(next_id, false) == false){

                        map.map_instance.update_map_id_by_die(map_id);
                        is_can_move = true;
                        return true;
            }else{
                
                map.map_instance.update_map_id_by_move(map_id, next_id);
                
                map_id = next_id;

                is_can_move = true;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The glide starts only after move_by_id succeeds, and it also runs on the die path, where
    /// map_id was not advanced.
    /// </summary>
    public void push_move(int face, Vector3 end, int mul = 1)
    {
        if(move_by_id(face, true))
            StartCoroutine(Smooth_move(end, mul));
    }

    protected virtual void Destroy_eyeView(){

    }
    protected virtual void EyeView(int face){

    }
    public virtual bool push_obj(GameObject obj, int face){
        return false;
    }
}
