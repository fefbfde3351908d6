/*
 * Copies a blueprint or tank record into an existing one, field by field, through static methods
 * that keep no state. The caller owns both objects. dest keeps its identity and its list objects,
 * and only their contents are overwritten, so references to dest held elsewhere see the new
 * values.
 */
namespace game_common.net_msg
{
    /// <summary>
    /// Field-by-field copy of a blueprint record, in the manner of the helpers in gcmsgemblemhelper.cs.
    /// </summary>
    public class TankBlueprintDataHelper
    {
        /// <summary>
        /// Both arguments must be non-null, or the first field access throws
        /// NullReferenceException; only the nine fields below are written.
        /// </summary>
        public static void Copy(TankBlueprintData dest, TankBlueprintData src)
        {
            dest.type = src.type;
            dest.level_damage = src.level_damage;
            dest.level_reload_cd = src.level_reload_cd;
            dest.level_maxhp = src.level_maxhp;
            dest.level_speed_move = src.level_speed_move;
            dest.update_damage = src.update_damage;
            dest.update_reload_cd = src.update_reload_cd;
            dest.update_maxhp = src.update_maxhp;
            dest.update_speed_move = src.update_speed_move;
        }
    }

    /// <summary>
    /// Field-by-field copy of a tank record; the timed paint, decal and equipment lists are copied entry
    /// by entry, so dest shares no TimeData with src.
    /// </summary>
    public class TankDataHelper
    {
        /// <summary>
        /// dest, src and their three TimeData lists must be non-null, and dest must be a different
        /// object from src: with the same one, Clear empties the list being enumerated and the
        /// three lists end empty.
        /// </summary>
        public static void Copy(TankData dest, TankData src)
        {
            dest.type = src.type;
            dest.maxhp = src.maxhp;
            dest.lefthp = src.lefthp;
            dest.damage = src.damage;
            dest.speed_move = src.speed_move;
            dest.reload_cd = src.reload_cd;
            dest.rotation_body = src.rotation_body;
            dest.rotation_turret = src.rotation_turret;
            dest.fighting_value = src.fighting_value;
            dest.level_turret = src.level_turret;
            dest.level_gun = src.level_gun;
            dest.level_armour = src.level_armour;
            dest.level_engine = src.level_engine;
            dest.level_wheel = src.level_wheel;
            dest.type_curcoating = src.type_curcoating;
            dest.type_cursign = src.type_cursign;
            // Clearing first makes dest end with exactly src's entries: with 2 old coats in dest
            // and 3 in src, dest ends with 3, not 5.
            dest.time_coats.Clear();
            foreach (TimeData temp in src.time_coats)
            {
                // Each new entry gets only type and time from its source entry.
                TimeData tempData = new TimeData();
                tempData.type = temp.type;
                tempData.time = temp.time;
                dest.time_coats.Add(tempData);
            }
            dest.time_signs.Clear();
            foreach (TimeData temp in src.time_signs)
            {
                TimeData tempData = new TimeData();
                tempData.type = temp.type;
                tempData.time = temp.time;
                dest.time_signs.Add(tempData);
            }
            // Equipment timers follow the same clear-and-rebuild steps as coats and signs, keeping
            // src's order.
            dest.time_equip.Clear();
            foreach (TimeData temp in src.time_equip)
            {
                TimeData tempData = new TimeData();
                tempData.type = temp.type;
                tempData.time = temp.time;
                dest.time_equip.Add(tempData);
            }
            dest.score = src.score;
            dest.sumlevel = src.sumlevel;
            dest.sellcoin = src.sellcoin;
            dest.realfighting_value = src.realfighting_value;
            dest.quality = src.quality;
            dest.crit_rate = src.crit_rate;
            dest.miss_rate = src.miss_rate;
            dest.range = src.range;
            dest.expiretime = src.expiretime;
            dest.lefttimes = src.lefttimes;
            dest.boughttimes = src.boughttimes;
        }
    }
}
