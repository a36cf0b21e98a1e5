/*
 * Gives IntBoolMapEntity a type name of its own, adding no members or behaviour.
 */
using GameKit;

public class BoughtItemsMap : IntBoolMapEntity
{
}
