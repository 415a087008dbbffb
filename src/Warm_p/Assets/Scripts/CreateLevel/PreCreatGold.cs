/*
 * Reads the coin-drop settings for the current level (drop probability, minimum and maximum count,
 * unit price) from tab-separated tables. StrategyGold picks the loader with the same order of
 * tests as the enemy loaders: guide progress below 107, then trial mode, then common. The teaching
 * loader always builds a GoldDrop, while the trial and common loaders return the first matching
 * row or null when none matches.
 */
using UnityEngine;


//读取敌人掉落的金币的来源
  public class GoldDrop
  {
     public int chapter;
     public int tollgate;
     public int probability;
     public int minNum;
     public int maxNum;
     public int unitPrice;
 }

 //读取掉落金币的信息
     public class LoadGold
    {
         public virtual GoldDrop LoadGoldFun()
          {
              return null;
          }

    }
    /// <summary>
    /// 读取教学关小怪和boss掉落的金币的数据
    /// </summary>
    public class Teaching : LoadGold
     {
         public override GoldDrop LoadGoldFun()
         {
             // The teaching data is always row 1 of GlodDropStudyTry, and chapter and tollgate are
             // set to -1.
             string t = MyTools.loadTxt("GlodDropStudyTry");
             string[] s = MyTools.splitTxt(t);

             string[] el = s[1].Split('\t');

             GoldDrop Ginfo = new GoldDrop();
             Ginfo.chapter = -1;
             Ginfo.tollgate = -1;
             Ginfo.probability = int.Parse(el[1]);
             Ginfo.minNum = int.Parse(el[2]);
             Ginfo.maxNum = int.Parse(el[3]);
             Ginfo.unitPrice = int.Parse(el[4]);

             Debug.Log("读取教学关金币的信息-------------------" + Ginfo.chapter);

             return Ginfo;
         }

    }

/// <summary>
/// 读取试用关小怪，boss掉落的金币的数据
/// </summary>
public class Trial : LoadGold
{
    public override GoldDrop LoadGoldFun()
    {
        // The scan starts at row 2 because row 1 of this shared table is the teaching row; column
        // 0 must equal getTryOnMapID()+1.
        string t = MyTools.loadTxt("GlodDropStudyTry");
        string[] s = MyTools.splitTxt(t);

        for(int i = 2; i < s.Length; i++)
        {
            string[] el = s[i].Split('\t');

            if(int.Parse(el[0]) == GameRunSetting.getTryOnMapID()+1)//判断是否是当前试用关
            {
                GoldDrop Ginfo = new GoldDrop();
                Ginfo.chapter = int.Parse(el[0]);
                Ginfo.tollgate = -1;
                Ginfo.probability = int.Parse(el[1]);
                Ginfo.minNum = int.Parse(el[2]);
                Ginfo.maxNum = int.Parse(el[3]);
                Ginfo.unitPrice = int.Parse(el[4]);

                Debug.Log("读取试用关金币的信息-------------------" + Ginfo.chapter);

                return Ginfo;
            }
        }
        return null;
    }
}
/// <summary>
/// 读取普通关小怪，boss掉落的金币的数据
/// </summary>
public class Common : LoadGold
{
    public override GoldDrop LoadGoldFun()
    {
        // Column 0 has the form chapter_level. The chapter is compared with GameData.zhangID and
        // the level with guanID%12, so guanID 14 needs level 2.
        string t = MyTools.loadTxt("GlodDrop");
        string[] s = MyTools.splitTxt(t);

        for (int i = 1; i < s.Length; i++)
        {
            string[] el = s[i].Split('\t');

            string[] el2 = el[0].Split('_');

            if (GameData.zhangID == int.Parse(el2[0])&& (GameData.guanID-GameData.guanID/12*12) == int.Parse(el2[1]))//判断是否是当前普通关
            {
                GoldDrop Ginfo = new GoldDrop();
                Ginfo.chapter = int.Parse(el2[0]);
                Ginfo.tollgate = int.Parse(el2[1]);
                Ginfo.probability = int.Parse(el[1]);
                Ginfo.minNum = int.Parse(el[2]);
                Ginfo.maxNum = int.Parse(el[3]);
                Ginfo.unitPrice = int.Parse(el[4]);

                Debug.Log("读取普遍关金币的信息-------------------" + Ginfo.chapter+"章"+Ginfo.tollgate);

                return Ginfo;
            }
        }
        return null;
    }
}

public class StrategyGold
{
    public LoadGold Strategy()
    {
        LoadGold loadGold = null;
        // The guide check comes first, so trial mode during the guide still uses the teaching
        // drop.
        if(GameData.guideProgress < 107)
        {
            loadGold = new Teaching();
        }else if(GameRunSetting.getGameMode() == GameMode.GameTryOnMap)
        {
            loadGold = new Trial();

        }else
        {
            loadGold = new Common();
        }
        return loadGold;
    }

  
}
