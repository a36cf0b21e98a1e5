/*
 * Keeps a list of characters and builds ordered and grouped views of it by year type and class
 * type. OrderByYearAndClass walks the YearType values; for First, Second and Third it appends each
 * class group from GroupByClass, and it appends every other year type as one block. GroupByClass
 * rebuilds the full year grouping through GroupByYear on each call and then filters by class name.
 * Every view therefore re-scans the whole list, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Character(role)のentityリストを管理するモデル
/// </summary>
public class CharacterList
{
    /// <summary>
    /// Keeps the caller's list reference, so later changes to that list show up in every view.
    /// </summary>
    public CharacterList(List<Character> characters)
    {
        this.characters = characters;
    }

    public List<Character> characters { get; private set; }

    /// <summary>
    /// year, classの順に指定した学年のキャラクター達をリストで取得
    /// </summary>
    public List<Character> OrderByYearAndClass()
    {
        List<Character> ordered = new List<Character>();

        // Enum.GetValues returns members in ascending value order, which sets the year order of
        // the result. A year type with no case here falls to default and is left out.
        foreach(Character.YearType yearType in Enum.GetValues(typeof(Character.YearType)))
        {
            switch (yearType)
            {
                case Character.YearType.First:
                    // Only characters whose ClassTypeName equals a ClassType member name are
                    // added, so a First-year character with any other class name is missing from
                    // the ordered list.
                    foreach(var dic in this.GroupByClass(Character.YearType.First))
                    {
                        ordered.AddRange(dic.Value);
                    }
                    break;
                case Character.YearType.Second:
                    foreach(var dic in this.GroupByClass(Character.YearType.Second))
                    {
                        ordered.AddRange(dic.Value);
                    }
                    break;
                case Character.YearType.Third:
                    foreach(var dic in this.GroupByClass(Character.YearType.Third))
                    {
                        ordered.AddRange(dic.Value);
                    }
                    break;
                case Character.YearType.Teacher:
                    ordered.AddRange(
                        this.SelectByYearType(this.characters, Character.YearType.Teacher)
                    );
                    break;
                case Character.YearType.OtherSchool1:
                    ordered.AddRange(
                        this.SelectByYearType(this.characters, Character.YearType.OtherSchool1)
                    );
                    break;
                case Character.YearType.OtherSchool2:
                    ordered.AddRange(
                        this.SelectByYearType(this.characters, Character.YearType.OtherSchool2)
                    );
                    break;
                case Character.YearType.Other:
                    ordered.AddRange(
                        this.SelectByYearType(this.characters, Character.YearType.Other)
                    );
                    break;
                default:
                    break;
            }
        }

        return ordered;
    }

    public Dictionary<
        Character.YearType,
        List<Character>
    > GroupByYear()
    {
        // All seven year keys are present whether or not their lists are empty, so GroupByClass
        // can index any of them without a missing-key error.
        return new Dictionary<Character.YearType, List<Character>>() {
            {Character.YearType.First, this.SelectByYearType(this.characters, Character.YearType.First)},
            {Character.YearType.Second, this.SelectByYearType(this.characters, Character.YearType.Second)},
            {Character.YearType.Third, this.SelectByYearType(this.characters, Character.YearType.Third)},
            {Character.YearType.Teacher, this.SelectByYearType(this.characters, Character.YearType.Teacher)},
            {Character.YearType.OtherSchool1, this.SelectByYearType(this.characters, Character.YearType.OtherSchool1)},
            {Character.YearType.OtherSchool2, this.SelectByYearType(this.characters, Character.YearType.OtherSchool2)},
            {Character.YearType.Other, this.SelectByYearType(this.characters, Character.YearType.Other)}
        };
    }

    public Dictionary<
        Character.ClassType,
        List<Character>
    > GroupByClass(Character.YearType yearType)
    {
        // All seven year lists are built here just to read one of them.
        List<Character> characters = this.GroupByYear()[yearType];

        Dictionary<Character.ClassType,List<Character>> dic = new Dictionary<Character.ClassType, List<Character>>();
        foreach(Character.ClassType classType in Enum.GetValues(typeof(Character.ClassType)))
        {
            List<Character> characterList = this.SelectByClassType(characters, classType);
            // ToList never returns null, so every ClassType gets an entry, possibly an empty list.
            if (characterList != null)
            {
                dic.Add(classType, characterList);
            }
        }

        return dic;
    }

    //-------------------------------------------------------
    // プライベート関数
    //-------------------------------------------------------

    private List<Character> SelectByYearType(List<Character> characters, Character.YearType yearType)
    {
        // This First filter is the result only when yearType matches no case, so an unlisted year
        // type returns the First-year characters.
        IEnumerable<Character> ret = characters.Where(item => item.YearTypeValue == Character.YearType.First);
        switch (yearType)
        {
            case Character.YearType.First:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.First);
                break;
            case Character.YearType.Second:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.Second);
                break;
            case Character.YearType.Third:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.Third);
                break;
            case Character.YearType.Teacher:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.Teacher);
                break;
            case Character.YearType.OtherSchool1:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.OtherSchool1);
                break;
            case Character.YearType.OtherSchool2:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.OtherSchool2);
                break;
            case Character.YearType.Other:
                ret = characters.Where(item => item.YearTypeValue == Character.YearType.Other);
                break;
            default:
                break;
        }

        // ToList copies the matches into a new list, so the caller can change it without touching
        // characters.
        return ret.ToList();
    }

    private List<Character> SelectByClassType(List<Character> characters, Character.ClassType classType)
    {
        // Compares the enum member's name with ClassTypeName using ordinal, case-sensitive
        // equality. A character whose ClassTypeName is null throws NullReferenceException here.
        IEnumerable<Character> ret = characters.Where(item => item.ClassTypeName.Equals(classType.ToString()) );
        return ret.ToList();
    }
}
