/*
 * Holds one lesson skill record read from a key-value dictionary. Initialize copies each value
 * under its snake_case key into a property, then calls the AfterInitialize hook so a subclass can
 * read further keys once every base property is set. Name, Description, TypeId, EffectRate and
 * Happened are set only there. HappenRate, the timestamps, EffectRate2, EffectRate3 and OrderNum
 * also have public setters and can be changed afterwards.
 */
using System;
using System.Collections;
using GameKit;

public class LessonSkill : IEntity
{
    public string Name { get; private set; }
    public string Description { get; private set; }
    public int TypeId { get; private set; }

    public float HappenRate { get; set; }
    public float EffectRate { get; private set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
    public float EffectRate2 { get; set; }
    public float EffectRate3 { get; set; }
    public bool Happened { get; private set; }
    public int OrderNum { get; set; }
    #region Implement IEntity.
    public void Initialize(IDictionary dictionary)
    {
        Name = dictionary.Value<string>(ValueKey.Name);
        Description = dictionary.Value<string>(ValueKey.Description);
        TypeId = dictionary.Value<int>(ValueKey.TypeId);
        HappenRate = dictionary.Value<float>(ValueKey.HappenRate);
        EffectRate = dictionary.Value<float>(ValueKey.EffectRate);
        CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
        UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
        EffectRate2 = dictionary.Value<float>(ValueKey.EffectRate2);
        EffectRate3 = dictionary.Value<float>(ValueKey.EffectRate3);
        Happened = dictionary.Value<bool>(ValueKey.Happened);
        OrderNum = dictionary.Value<int>(ValueKey.OrderNum);

        // Called last on purpose, so an override can rely on all the properties above being filled
        // before it reads anything more.
        this.AfterInitialize(dictionary);
    }
    #endregion

    #region Protected methods
    /// <summary>
    /// Empty by default; subclasses override it to read extra keys from the same dictionary.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) { }
    #endregion

    #region Inner classes
    /// <summary>
    /// Wire key names used by Initialize, one for each property, matching the dictionary's
    /// snake_case keys exactly.
    /// </summary>
    static class ValueKey
    {
        public static readonly string Name = "name";
        public static readonly string Description = "description";
        public static readonly string TypeId = "type_id";
        public static readonly string HappenRate = "happen_rate";
        public static readonly string EffectRate = "effect_rate";
        public static readonly string CreatedAt = "created_at";
        public static readonly string UpdatedAt = "updated_at";
        public static readonly string EffectRate2 = "effect_rate2";
        public static readonly string EffectRate3 = "effect_rate3";
        public static readonly string Happened = "happened";
        public static readonly string OrderNum = "order_num";
    }
    #endregion
}
