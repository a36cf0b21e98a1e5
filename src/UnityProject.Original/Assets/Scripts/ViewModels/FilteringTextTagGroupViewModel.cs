/*
 * Adds nothing; all behavior comes from its base class.
 */
using UnityEngine;
using GameKit;

public class FilteringTextTagGroupViewModel : FilteringTextTagGroupViewModelBase
{

}
