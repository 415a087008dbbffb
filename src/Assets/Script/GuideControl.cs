/*
 * Drives the tutorial dialogue. A character image and a speech box slide in with DOTween, and
 * Update types out the line keyed by GameData.guideProgress one character at a time. Other classes
 * start it through the showGuide coroutine. A click either completes the current line or advances
 * the progress, then saves it, grants that step's reward and, at set steps, moves a HUD or lobby
 * control under the guide layer with a pointing hand. setTargetParentOld puts that control back
 * afterwards. isClick blocks clicks while a close animation runs, and isRun gates the typing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class GuideControl : MonoBehaviour {

    public static GuideControl Instance { get; set; }

    public GameObject planeBack;
    public GameObject uiGuide;

    public Text t_talkstr;

    public RectTransform guideHand;

    public RectTransform i_girl;
    public RectTransform i_talkBack;

    private Transform guideNode;

    private int talkStrIndex = 0;
    private bool isRun = false;
    /// <summary>
    /// Starts negative, so the first character shows after 0.4 seconds. After that, each character
    /// takes just over 0.1 seconds.
    /// </summary>
    private float typingTime = -0.3f;
    private float typingTimeMax = 0.1f;

    /// <summary>
    /// Only one moved control is remembered at a time, so setTargetParent overwrites the state of
    /// any control that was not restored.
    /// </summary>
    private Transform oldParent = null;

    private Vector3 oldPosition;
    private Vector3 oldScale;

    /// <summary>
    /// Each value is the guideProgress at which the talk in the same position of talks is shown.
    /// Start pairs the two arrays by index, so they must stay the same length.
    /// </summary>
    private int[] talksIndexs = new int[] { 0, 2, 4, 6, 7, 107, 111, 113, 115, 1003, 1013 };
    private string[] talks = new string[] { "前面出现一辆战车，请蹲下后使用手" +
        "雷消灭它！", "在战斗中受伤，可以使用医疗包立刻回满" +
        "血量呦！", "它太厉害了，快点请求援护攻击吧！", "快看！空中的" +
        "是什么，快举起枪消灭它！", "它太厉害了，快点请求援护攻击吧！","现在来给枪械升级吧！","升级成功，让我们继续战斗吧！","打开宝箱中会有意想不到收货，这次可是阿迪赠送的福利哦！快去领取吧！","快来和阿迪好好学习战斗本领吧！","快看，林聪已经前来支援了。让我们一起试试林聪的力量！","快看，张力已经前来支援了。让我们一起试试张力的力量！"};

    private IDictionary<int, string> talksList = new Dictionary<int, string>();

    public bool isClick = true;

    public void Awake() {
        Instance = this;
    }

    // Use this for initialization
    public void Start() {
        talkStrIndex = 0;

        // Slides the character and the box off screen at start-up. isClick becomes true again when
        // the animation ends.
        closeTalking(true);

        planeBack.SetActive(false);

        guideNode = uiGuide.transform as RectTransform;

        closeGuideHand();

        talksList.Clear();
        for (int i = 0; i < talks.Length; i++) {
            talksList.Add(talksIndexs[i], talks[i]);
        }

        // A saved progress below 106 restarts from step 0. Values of 106 and up are kept.
        if (GameData.guideProgress < 106) {
            GameData.guideProgress = 0;
        }

        // With the guide turned off, progress jumps to 1000, above every key in talksIndexs, so no
        // lower step can open the guide.
        if (!FrameworkInit.Instance.isShowGuide) {
            GameData.guideProgress = 1000;
        }
    }

    // 显示引导.这个会被其他类调用 
    public IEnumerator showGuide(int progress) {
        // Only steps at or past the saved progress open the guide. With progress 4, for example,
        // showGuide(2) does nothing while showGuide(4) opens it.
        if (progress >= GameData.guideProgress) {

            planeBack.SetActive(true);

            yield return new WaitForSeconds(0.2f);

            talkStrIndex = 0;

            uiGuide.SetActive(true);
            showTalking();
        }
    }

    //引导进入
    void showTalking() {
        // Killing running tweens first stops a half-finished close animation from fighting the
        // slide-in.
        i_girl.DOKill();
        i_talkBack.DOKill();

        t_talkstr.text = string.Empty;

        Sequence mSequence = DOTween.Sequence();
        mSequence.SetDelay(0.1f);
        mSequence.Append(i_girl.DOAnchorPosX(120.5f, 0.4f).SetEase(Ease.OutBack));
        mSequence.Play();

        // The box's completion, not the character's, starts the typing through showTalkingFinish.
        i_talkBack.DOAnchorPosY(86f, 0.5f).SetEase(Ease.OutBack).OnComplete(showTalkingFinish);
    }

    //设为隐藏引导
    void closeTalking(bool hidePlaneBack) {
        // Clicks are ignored until closeTalkingFinish runs.
        isClick = false;
        i_girl.DOKill();
        i_talkBack.DOKill();

        i_girl.DOAnchorPosX(-150f, 0.4f).SetEase(Ease.InBack);
        // With hidePlaneBack true, only the back panel is hidden at the end. With false, the guide
        // UI is hidden and the back panel stays as it was.
        i_talkBack.DOAnchorPosY(-120f, 0.4f).SetEase(Ease.InBack).OnComplete(() => closeTalkingFinish(hidePlaneBack));
    }

    //引导进入完成
    void showTalkingFinish() {
        isClick = true;
        isRun = true;

        if (GameData.guideProgress < 106) {
            GameHUD.time_waitUseMissileBox = 1.0f;
        }
    }

    //引导关闭完成
    void closeTalkingFinish(bool hidePlaneBack) {
        talkStrIndex = 0;

        isClick = true;

        if (hidePlaneBack) {
            planeBack.SetActive(false);
        }
        else {
            uiGuide.SetActive(false);
        }
    }

    void Update() {
        // Typing runs only when the current progress has a talk. Otherwise the text is left as it
        // is.
        if (isRun && talksList.Keys.Contains(GameData.guideProgress)) {
            typingTime += Time.deltaTime;

            if (typingTime > typingTimeMax) {
                typingTime = 0;
                talkStrIndex++;

                // When every character is shown, typing stops and the index is clamped to the
                // length, so Substring never reads past the end.
                if (talkStrIndex >= talksList[GameData.guideProgress].Length) {
                    isRun = false;
                }

                if (talkStrIndex >= talksList[GameData.guideProgress].Length) {
                    talkStrIndex = talksList[GameData.guideProgress].Length;
                }
            }

            // With talkStrIndex at 3, for example, the first three characters of the current talk
            // are shown.
            t_talkstr.text = talksList[GameData.guideProgress].Substring(0, talkStrIndex);
        }
    }

    public void onClick() {
        next();
    }

    IEnumerator waitTime() {
        yield return new WaitForSeconds(0.7f);

        isRun = true;
        planeBack.SetActive(true);
        uiGuide.SetActive(true);
    }

    /// <summary>
    /// A click while a line is still typing shows it whole, and a click on a finished line advances
    /// the progress. When the progress has no talk, a click only advances it and closes the guide,
    /// except on reaching 109, 110 or 118.
    /// </summary>
    void next() {
        if (!isClick) {
            return;
        }

        if (talksList.Keys.Contains(GameData.guideProgress)) {

            if (talkStrIndex < talksList[GameData.guideProgress].Length) {
                talkStrIndex = talksList[GameData.guideProgress].Length;
            }
            else {
                talkStrIndex = 0;
                typingTime = 0;
                isRun = true;

                // Progress goes up before sendAward and the step checks, so they all see the new
                // value. For example, finishing the talk at 2 makes progress 3, grants the medical
                // kit tip, closes the talk and highlights guide_YinLiaoBao.
                GameData.guideProgress++;
                sendAward();

                if (GameData.guideProgress == 3) {
                    closeTalking(false);
                    isRun = false;
                }

                // Saved on every advance, subject to the below-106 reset in Start on the next
                // launch.
                SaveData.save();

                Debug.Log("GameData.guideProgress==========" + GameData.guideProgress);

                if (GameData.guideProgress == 1 || GameData.guideProgress == 3 || GameData.guideProgress == 5 || GameData.guideProgress == 8 || GameData.guideProgress == 108) {
                    closeTalking(false);

                    switch (GameData.guideProgress) {
                        case 1:
                            setTargetParent(GameHUD.Instance.guide_ShouLei);
                            break;
                        case 3:
                            setTargetParent(GameHUD.Instance.guide_YinLiaoBao);
                            break;
                        case 5:
                            setTargetParent(GameHUD.Instance.guide_ZhiYuanBao);
                            break;
                        case 8:
                            // Step 8 closes the talk without highlighting any control.
                            break;
                        case 108:
                            setTargetParent(Lobby.Instance.yindao_qiangxie);
                            break;
                    }
                }

                if (GameData.guideProgress == 2 || GameData.guideProgress == 4 || GameData.guideProgress == 7 || GameData.guideProgress == 112) {
                    closeTalking(true);
                    // Player input is handed back only for steps up to 106. Steps above that, such
                    // as 112, leave it unchanged.
                    if (GameData.guideProgress <= 106) {
                        LevelControl.Instance.playerObj.setETCInPut(true);
                    }

                    if (GameData.guideProgress == 112) {
                        SaveData.save();
                    }
                }
                if (GameData.guideProgress == 112) {
                    GameData.studyGunID = 5;
                }
            }

        }
        else {
            GameData.guideProgress++;
            if (GameData.guideProgress != 109 && GameData.guideProgress != 110 && GameData.guideProgress != 118) {
                closeTalking(true);
                if (GameData.guideProgress <= 106) {
                    LevelControl.Instance.playerObj.setETCInPut(true);
                }
            }
        }

    }

    /// <summary>
    /// Grants the reward for the step just reached. Steps 3, 5 and 8 each show a tip near the guide
    /// and refresh the HUD text. Step 3 also calls setHit_100 with -30, and step 8 also sets the
    /// missile box wait to 1 second.
    /// </summary>
    private void sendAward() {
        switch (GameData.guideProgress) {
            case 3:
                GameData.Instance.openTips1(guideNode, "获得一个医疗包！");
                LevelControl.Instance.playerObj.setHit_100(-30f, 0, null);
                GameHUD.Instance.flushHUDTxt();
                break;
            case 5:
                GameData.Instance.openTips1(guideNode, "获得一个手雷！");
                GameHUD.Instance.flushHUDTxt();
                break;
            case 8:
                GameData.Instance.openTips1(guideNode, "获得一个支援包！");
                GameHUD.Instance.flushHUDTxt();
                GameHUD.time_waitUseMissileBox = 1.0f;
                break;
        }
    }

    /// <summary>
    /// Records the control's parent, anchored position and scale, then moves it under guideNode's
    /// parent at unit scale and puts the hand on it. Restore it with setTargetParentOld before
    /// moving another control.
    /// </summary>
    public void setTargetParent(Transform targetTransform) {
        oldParent = targetTransform.parent;
        oldPosition = (targetTransform as RectTransform).anchoredPosition3D;
        oldScale = targetTransform.localScale;

        // SetParent with one argument keeps the world position, so the control stays where it was
        // on screen.
        targetTransform.SetParent(guideNode.parent);
        targetTransform.localScale = Vector3.one;

        showGuideHand(targetTransform);

        planeBack.SetActive(true);
    }

    public void setTargetParentOld(Transform targetTransform) {
        targetTransform.SetParent(oldParent);

        (targetTransform as RectTransform).anchoredPosition3D = oldPosition;
        targetTransform.localScale = oldScale;

        oldParent = null;

        closeGuideHand();
    }

    public void showGuideHand(Transform targetTransform) {
        guideHand.gameObject.SetActive(true);
        // The hand is parented to the target and centred on its anchor, so it moves with the
        // control.
        guideHand.SetParent(targetTransform);
        guideHand.localScale = Vector3.one;
        guideHand.anchoredPosition = Vector2.zero;
    }

    public void closeGuideHand() {
        guideHand.gameObject.SetActive(false);
        // Moving the hand back under guideNode's parent takes it off the control that is being
        // restored.
        guideHand.SetParent(guideNode.parent);
    }

    /// <summary>
    /// After 0.4 seconds the gun control goes back to its place and the upgrade control is
    /// highlighted. The restore must come first because both share the single saved-parent slot.
    /// </summary>
    public IEnumerator addShengji() {

        yield return new WaitForSeconds(0.4f);

        setTargetParentOld(Lobby.Instance.yindao_qiangxie);
        setTargetParent(Lobby.Instance.yindao_shengji);

    }
}
