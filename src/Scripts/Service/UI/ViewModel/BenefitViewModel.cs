/*
 * Benefit view model that adds nothing to CampaignViewModelBase and binds through its behaviour.
 */
using UnityEngine;

public class BenefitViewModel : CampaignViewModelBase
{
}
