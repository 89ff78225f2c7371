/*
 * On each enable, schedules over through timerManager with a 0.1 delay; over then calls onOpen and
 * shows panel sceneName through gameSceneManager.
 */
using UnityEngine;

public class loadScene : baseGuizi
{
    public string sceneName;

    protected new void OnEnable()
    {
        base.OnEnable();
        timerManager.GetInstance().addTimer(0.1f, over);
    }

    void over(int id, object obj)
    {
        onOpen();
        gameSceneManager.instance.showPanel(sceneName, true, true);
    }
}
