/*
 * Reads a tab-separated table into drop entries, skipping its first line. Each later line holds a
 * name, comma-separated integer ids and a float probability, so a line of a name, 3,5 and 0.2
 * separated by tabs gives ids [3, 5] and probability 0.2.
 */
using System.Collections.Generic;

// 敌人死亡掉落的物品
public class GoodsDrop
{
    public string name;
    public List<int> idArray = new List<int>();
    public float probability;

    public static List<GoodsDrop> load(string txt)
    {
        List<GoodsDrop> list = new List<GoodsDrop>();
        string[] s = MyTools.splitTxt(MyTools.loadTxt(txt));
        for (int i = 1; i < s.Length; i++)
        {
            string[] el = s[i].Trim().Split('\t');
            GoodsDrop g = new GoodsDrop();
            g.name = el[0];
            foreach (string id in el[1].Split(','))
            {
                g.idArray.Add(int.Parse(id));
            }
            g.probability = float.Parse(el[2]);
            list.Add(g);
        }
        return list;
    }
}
