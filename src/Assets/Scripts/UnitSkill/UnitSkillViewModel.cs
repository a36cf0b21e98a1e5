/*
 * After base binding, shows the skill's effect as a type prefix with a whole percentage.
 */
using GameKit;
using UnityEngine;

public class UnitSkillViewModel : UnitSkillViewModelBase
{
    [SerializeField]
    UISprite Type;
    [SerializeField]
    UILabel Effect;

    protected override void AfterBindEntityToView()
    {
        this.Effect.TrySetText(GetSkillEffectText());
    }

    private string GetSkillEffectText()
    {
        // EffectRate is a fraction, floored to whole percent. For example, a DanceUp with 0.25
        // gives "Da 25%UP"; any other type gives string.Empty.
        int rate = Mathf.FloorToInt(this.entity.EffectRate * (float)100);

        switch (this.entity.Type)
        {
            case UnitSkill.SkillType.DanceUp:
                return string.Format("Da {0}%UP", rate);
            case UnitSkill.SkillType.VocalUp:
                return string.Format("Vo {0}%UP", rate);
            case UnitSkill.SkillType.PerfUp:
                return string.Format("Pf {0}%UP", rate);
        }

        return string.Empty;
    }
}
