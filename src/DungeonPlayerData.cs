/*
 * Extends DungeonPlayerInfo with three virtual hooks whose bodies here are empty.
 */
using game_common.net_msg;

public class DungeonPlayerData:DungeonPlayerInfo
{
	public virtual void SetData(DungeonPlayerInfo info)
	{

	}

    public virtual void Assign()
    {

    }

    public virtual void Check()
    {

    }
}
