using UnityEngine;

/// <summary>
/// Customized Management ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class ManagementViewModel : ManagementViewModelBase
{
}
