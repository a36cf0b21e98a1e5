/*
 * Concrete subclass of DrefesViewModelBase that adds no members of its own.
 */
using UnityEngine;
using GameKit;

public class DrefesViewModel : DrefesViewModelBase
{
}
