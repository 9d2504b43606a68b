/*
 * Base for UI panels that show and hide by switching their whole GameObject hierarchy on or off;
 * Hide returns true only when the panel was active and got hidden.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Sounds;

public abstract class AbsUI : MonoBehaviour
{
    public bool isShowFeatureView; 
       
    public virtual bool Hide()
    {
        if (this.gameObject.active)
        {
            gameObject.SetActiveRecursively(false);
            return true;
        }
        return false;
    }

    public virtual void Show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public virtual bool IsShowing()
    {
        return gameObject.active;
    }
}
