/*
 * Declares UserYowapedaRoadMap, a subclass that adds nothing to UserYowapedaRoadMapBase.
 */
using UnityEngine;


public class UserYowapedaRoadMap : UserYowapedaRoadMapBase
{
}
