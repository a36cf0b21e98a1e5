/*
 * Battle view for one drefes skill; Initialize hands the skill to the assigned
 * DrefesSkillViewModel for binding.
 */
using UnityEngine;

public class BattleDrefesSkillView : PlainView
{
    [SerializeField]
    DrefesSkillViewModel drefesSkillViewModel;

    public GameObject Name;

    public GameObject Description;

    public static GameObject Prefab
    {
        get
        {
            // Loads from Resources on every read; the result is not cached here.
            return Resources.Load<GameObject>("Prefabs/Battle/BattleDrefesSkillView");
        }
    }

    public void Initialize(DrefesSkill drefesSkill)
    {
        drefesSkillViewModel.BindEntityToView(drefesSkill);
    }
}
