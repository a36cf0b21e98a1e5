using UnityEngine;
using DeckCode;
using GameKit;

public class FilteringTextTagGroupViewModel : FilteringTextTagGroupViewModelBase
{

}
