/*
 * Sits on each level button; the object's name must be the zero-based level index. Start draws the
 * same star and lock sprites as Map.setLevelIcon, using Map.Instance's sprites, and writes a
 * two-digit label. open blocks locked levels with a tip and otherwise hands the index to
 * Map.Instance.openLevelInfo.
 */
using UnityEngine;
using UnityEngine.UI;

//每关挂载脚本
public class OpenLevel : MonoBehaviour
{
		private Transform mTransform;
		private int id;

    /// <summary>
    /// 根据星级刷新关卡按钮显示
    /// </summary>
    private void Start()
    {
        mTransform = transform;
        // int.Parse throws if the button's name is not a number.
        id = int.Parse(name);

        int star = 0;

        if (GameData.guanType == 0)
        {
            star = GameBean.levelBean[id].star;
        }
        else
        {
            star = GameBean.levelBean[id].starYX;
        }
        
        if (star > 0)
        {
            // Child 2 is the star container; its children 3–5 are lit one per earned star.
            GetComponent<Image>().sprite = ((GameData.levelData[id].type == (int)MapMode.NormalEnd2) ? Map.Instance.levelType[5] : Map.Instance.levelType[2]);
            mTransform.GetChild(2).gameObject.SetActive(true);

            for (int i = 0; i < 3; i++)
            {

                if (star > i)
                {
                    mTransform.GetChild(2).GetChild(3 + i).gameObject.SetActive(true);

                }
                else
                {
                    mTransform.GetChild(2).GetChild(3 + i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (star == 0)
            {
                GetComponent<Image>().sprite = ((GameData.levelData[id].type == (int)MapMode.NormalEnd2) ? Map.Instance.levelType[5] : Map.Instance.levelType[2]);

                mTransform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                // Negative star counts get sprite 0, or 3 for boss levels.
                GetComponent<Image>().sprite = ((GameData.levelData[id].type == (int)MapMode.NormalEnd2) ? Map.Instance.levelType[3] : Map.Instance.levelType[0]);

                mTransform.GetChild(2).gameObject.SetActive(false);
            }

        }
        GetComponent<Image>().SetNativeSize();

        Text wenzi = mTransform.GetChild(1).GetComponent<Text>();
        // Pads to two digits: id 3 shows "04", id 9 shows "10".
        if (id < 9)
        {
            wenzi.text = "0" + (id + 1);
        }
        else
        {
            wenzi.text = "" + (id + 1);
        }

    }
		
		public void open ()
		{
				if (GameData.guanType == 0) {
						// Only a negative star count blocks; zero-star levels open. The tip's
						// number is id, which is the one-based label of the previous level: id 5
						// names level 5, the button before label 6.
						if (GameBean.levelBean [id].star < 0) {
								GameData.Instance.openTips ("请通关第" + id + "关");
								return;
						}
				} else if (GameBean.levelBean [id].starYX < 0) {
						GameData.Instance.openTips ("请通关第" + id + "关");
						return;
				}

				Map.Instance.openLevelInfo (id);
		}
}
