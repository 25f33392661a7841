/// <summary>
/// Shows victory rewards and assigns experience to party slots. TweenVictory copies the party ids
/// and then runs Initialize. Initialize tweens the experience and gold totals on screen, adds the
/// gold to the player, and splits the experience into per-slot shares. PlayExpEvaluation displays
/// those shares. ApplyExp commits them through CombatSetup on its third call, and isCalled keeps
/// that from happening twice. SkipBattleEvaluation forces the commit, saves progress and ends the
/// game.
/// </summary>
public class BattleEvaluation : Identity {
    public UISprite[] sprite;
    public UILabel[] name;
    public ExpEvaluation[] expEval;

    public ExpEvaluation expRewardVal;
    public ExpEvaluation goldRewardVal;

    private int expReward;
    private System.Collections.Generic.List<int> playerParty;
    private int[] expIndivReward;
    public int ctr;
    public bool isCalled;

    public void TweenVictory()
    {
        playerParty = new System.Collections.Generic.List<int>(CombatSetup.Manager.playerMonId);
        Initialize();
        MyTpos.Play(true);
    }

    public void Initialize()
    {
        expReward = Mission.Manager.GetMissionExp();
        expRewardVal.Text(0.ToString());
        expRewardVal.PlayTweenValue(0, expReward, 2f, 0, string.Empty);
        goldRewardVal.Text(0.ToString());
        goldRewardVal.PlayTweenValue(0, Mission.Manager.GetMissionGold(), 2f, 0, string.Empty);
        Game.Manager.PlayerGold += Mission.Manager.GetMissionGold();

        // Guests (-1) and empty slots (0) take no share.
        int members = 0;
        for(int i = 0; i < playerParty.Count; ++i)
            if(playerParty[i] < 1) {
                continue;
            }
            else ++members;

        // Integer division runs before rounding, so 100 among 3 members gives 33 and the remaining
        // 1 is lost. Max keeps a party with no members from dividing by zero.
        int expShare = UnityEngine.Mathf.RoundToInt(expReward / UnityEngine.Mathf.Max(members, 1));

        expIndivReward = new int[playerParty.Count];

        for(int i = 0; i < playerParty.Count; ++i) {
            // Every slot gets this share, including guest and empty slots.
            expIndivReward[i] = expShare;

            // The running remainder shrinks each step. With 100 and expShare 33 it goes 67, then 34,
            // then 1, and every member still receives 33.
            if(expReward > expShare)
                expReward -= expShare;
            else
                expShare = expReward;
        }
    }

    public void ExpDone()
    {
        PlayExpEvaluation();
    }

    public void PlayExpEvaluation()
    {
        for(int i = 0; i < playerParty.Count; ++i)
            expEval[i].Text(expIndivReward[i] + " EXP");

        for(int i = 0; i < playerParty.Count; ++i)
            expEval[i].PlayTweenValue(expIndivReward[i], 0, 2f, 2f, " EXP");
    }

    public void ApplyExp()
    {
        ++ctr;

        if(ctr >= 3 && !isCalled) {
            isCalled = true;
            string[] eval = CombatSetup.Manager.UpdateMonsterExp(expIndivReward);

            for(int i = 0; i < eval.Length; ++i)
                expEval[i].Text(eval[i]);
        }
    }

    public void SkipBattleEvaluation()
    {
        // Setting the counter to 3 makes the next call commit at once, unless it has already
        // committed.
        ctr = 3;
        ApplyExp();
        Mission.Manager.SaveRegionProgress();
        Combat.Manager.EndGame();
    }
}
