using UnityEngine;
using DeckCode;
using GameKit;

public class FilteringTextTagViewModel : FilteringTextTagViewModelBase
{

}
