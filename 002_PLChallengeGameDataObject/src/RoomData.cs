/*
 * Base for room types; it gives each subclass a shared gameID field.
 */
#region


#endregion

public abstract class RoomData
{
   protected string gameID;
}
