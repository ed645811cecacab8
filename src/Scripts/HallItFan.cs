using UnityEngine;

public class HallItFan : HallItAble
{
    public Window w;
    

    public override bool Interact()
    {
        w.fanGone = true;
        if (w.sillClear)
            w.gameObject.SetActive(true);

        return base.Interact();
    }
}
