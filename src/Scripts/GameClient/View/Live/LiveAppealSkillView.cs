/*
 * Shows one appeal skill: Initialize binds the skill entity to its view model and displays the
 * total point, computed by the caller, as an image number.
 */
using UnityEngine;
using GameKit;

/// <summary>
/// ライブ編成：アピールスキル表示ビュー
/// </summary>
public class LiveAppealSkillView : PlainView
{
    /// <summary>
    /// プレハブ
    /// </summary>
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Live/LiveAppealSkillView"); } }

    [SerializeField]
    private DrefesSkillViewModel drefesSkillViewModel;

    [SerializeField]
    public ImageNumber PointWithAllSkills;

    public GameObject Name;

    public void Initialize(DrefesSkill drefesSkill, int pointWithAllSkills)
    {
        this.drefesSkillViewModel.BindEntityToView(drefesSkill);
        PointWithAllSkills.SetNumber(pointWithAllSkills);
    }
}
