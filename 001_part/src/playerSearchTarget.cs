/*
 * Holds one EntityInfo set from outside and returns it as the search target until ClearTarget
 * nulls it.
 */
using UnityEngine;

public class playerSearchTarget : BaseSearchTarget
{
    public EntityInfo target;

    public void SetTarget(EntityInfo target)
    {
        this.target	=	target;
    }

    public override EntityInfo GetTarget()
    {
        return target;
    }

    public override void ClearTarget()
    {
        target	=	null;
    }

}
