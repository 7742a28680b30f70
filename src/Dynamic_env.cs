using UnityEngine;

/// <summary>
/// Environment objects that act and reset as the turns go by.
/// </summary>
public interface Dynamic_env
{
    //是否执行
    bool is_Action();
    //执行
    bool action();
    //重置环境
    void init();
    void set_action(bool action);
    //消失
    bool dis();
}
