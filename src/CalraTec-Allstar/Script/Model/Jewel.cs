/*
 * Describes a jewel stack as a type id plus an amount, and keeps parallel lookup tables indexed by
 * that id. The Type enum runs from None = 0 through YellowL = 12, in groups of four sizes per
 * colour. Names, SpriteNames and LocalizeKey each hold thirteen entries in that same order, so
 * TypeID picks a row directly. Initialize fills only TypeID and Amount; the other properties are
 * derived from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace GameKit {
  public class Jewel : GameKit.IEntity {
    public const int SmallJewelPerPiecesCount = 100;
    public static readonly string[] Names = new string[]{
      "-",
      "Red SS", "Red S", "Red M", "Red L",
      "Blue SS", "Blue S", "Blue M", "Blue L",
      "Yellow SS", "Yellow S", "Yellow M", "Yellow L"
    };
    public static readonly GameKit.Jewel.Type[] PartialJewelTypes = new GameKit.Jewel.Type[] {
      GameKit.Jewel.Type.BlueSS,
      GameKit.Jewel.Type.RedSS,
      GameKit.Jewel.Type.YellowSS
    };
    public static readonly GameKit.Jewel.Type[] NonPartialJewelTypes = new GameKit.Jewel.Type[] {
      GameKit.Jewel.Type.RedS,
      GameKit.Jewel.Type.RedM,
      GameKit.Jewel.Type.RedL,
      GameKit.Jewel.Type.BlueS,
      GameKit.Jewel.Type.BlueM,
      GameKit.Jewel.Type.BlueL,
      GameKit.Jewel.Type.YellowS,
      GameKit.Jewel.Type.YellowM,
      GameKit.Jewel.Type.YellowL
    };
    /// <summary>
    /// These are the int values of the nine non-SS types: 2–4 red, 6–8 blue and 10–12 yellow, the
    /// same values as NonPartialJewelTypes.
    /// </summary>
    public static readonly int[] RoadKeys = new int[] {2,3,4,
      6,7,8,10,11,12
    };
    public static readonly string[] SpriteNames = new string[] {
      "-",
      "icon_jewel_piece_red", "icon_jewel_small_red", "icon_jewel_medium_red", "icon_jewel_big_red",
      "icon_jewel_piece_blue", "icon_jewel_small_blue", "icon_jewel_medium_blue", "icon_jewel_big_blue",
      "icon_jewel_piece_yellow", "icon_jewel_small_yellow", "icon_jewel_medium_yellow", "icon_jewel_big_yellow"
    };
    public static readonly string[] LocalizeKey = new string[]{
      null,
      "JewelRedSS", "JewelRedS", "JewelRedM", "JewelRedL",
      "JewelBlueSS", "JewelBlueS", "JewelBlueM", "JewelBlueL",
      "JewelYellowSS", "JewelYellowS", "JewelYellowM", "JewelYellowL"
    };
    private class ValueKey {
      public static readonly string TypeID = "type_id";
      public static readonly string Amount = "amount";
    }
    public enum Type : int{
      None = 0,
      RedSS = 1,
      RedS = 2,
      RedM = 3,
      RedL = 4,
      /// <summary>
      /// The values continue implicitly from RedL = 4, so BlueSS is 5 and YellowL is 12.
      /// </summary>
      BlueSS,
      BlueS,
      BlueM,
      BlueL,
      YellowSS,
      YellowS,
      YellowM,
      YellowL
    }
    public Jewel () {
    }
    public int TypeID{ get; set; }
    public int Amount{ get; set; }
    public GameKit.Jewel.Type JewelType {
      get {
        return (GameKit.Jewel.Type)TypeID;
      }
    }
    /// <summary>
    /// For example, TypeID 7 is BlueM and yields "icon_jewel_medium_blue"; an id outside 0–12
    /// throws IndexOutOfRangeException.
    /// </summary>
    public string SpriteName {
      get{ 
        return SpriteNames[TypeID];
      }
    }
    public string LocalizedName {
      get{ 
        // For TypeID 0 the key is null, and that null is passed to AppLocalization.Get.
        return AppLocalization.Get(LocalizeKey[TypeID]);
      }
    }
    public void Initialize(IDictionary dictionary) {
      TypeID = dictionary.Value<int>(ValueKey.TypeID);
      Amount = dictionary.Value<int>(ValueKey.Amount);
    }
  }
}
