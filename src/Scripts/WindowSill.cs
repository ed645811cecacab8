/*
 * Keeps the window's sillClear flag in step with this surface. Any item placed here hides the
 * window, and emptying the sill shows it again only if the fan is also gone, matching HallItFan's
 * check.
 */
using UnityEngine;

public class WindowSill : Surface
{
    public Window window;


    public override void AddStuff(Packable packable)
    {
        window.sillClear = false;
        window.gameObject.SetActive(false);
        base.AddStuff(packable);
    }

    public override void RemoveStuff(Packable packable)
    {
        base.RemoveStuff(packable);
    }

    public override void AllFinished()
    {
        window.sillClear = true;
        if (window.fanGone)
            window.gameObject.SetActive(true);
        base.AllFinished();
    }
}
