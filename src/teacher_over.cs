/*
 * An end-of-tutorial trigger that finishes the tutorial once t_is_over is set.
 */
using UnityEngine;

public class teacher_over : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other)
    {
        // The else branch runs on any other entry, including outside the player's turn.
        if (other.tag == "Player" && GameManage.instance.playerturn && teach_manager.t_instance.t_is_over)
        {
            // Pauses the game and ends the player turn before calling teach_over.
            GameManage.instance.pause = true;
            GameManage.instance.playerturn = false;

            GameManage.instance.teach_over();

        }
        else
        {
            UiManager.UiManager_instance.show_game_note("请完成教程！");
        }
    }
}
