using UnityEngine;

public class box_e : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Random.Range on ints excludes the upper bound, so with lever_num 0 (n = 1) the result is
        // 2; with n = 3 it is 6, 7 or 8.
        int n = GameManage.instance.lever_num + 1;
        open_condition = Random.Range(2 * n, 3 * n);
    }

    public int open_condition;
}
