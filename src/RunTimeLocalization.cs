/*
 * Static helpers that turn game enums into display text through the Localization singleton. Every
 * lookup goes through GetTranslation, which falls back to the EN table when the current language
 * returns an empty string. Each helper maps enum values to fixed keys and returns an untranslated
 * literal for values it does not handle. GetChallenge builds a challenge description by putting
 * either the goal or, for rank goals, a tier name in place of # in the translated template.
 */
using Managers;
using LocalizationTool;

public static class RunTimeLocalization
{
    public static string GetRank(Ranks _Rank)
    {
        // Returns only the tier name; callers such as RankingProgress append the division.
        switch (_Rank)
        {
            case Ranks.BRONZE:
                return GetTranslation("Rank_1"); //Bronze
            case Ranks.SILVER:
                return GetTranslation("Rank_4"); //Silver
            case Ranks.GOLD:
                return GetTranslation("Rank_7"); //Gold
            case Ranks.PLATINUM:
                return GetTranslation("Rank_10"); //Platinum
            case Ranks.DIAMOND:
                return GetTranslation("Rank_13"); //Diamond
            case Ranks.CHALLENGER:
                return GetTranslation("Rank_16"); //Challenger
            case Ranks.CHAMPION:
                return GetTranslation("Rank_19"); //Champion
            default:
                return "Unknown Rank";
        }
    }

    public static string GetMatchResult(MatchResult _MatchResult)
    {
        switch (_MatchResult)
        {
            case MatchResult.Success:
                return GetTranslation("Game_End_Victory");
            case MatchResult.Draw:
                return GetTranslation("Game_End_Draw");
            case MatchResult.Defeat:
                return GetTranslation("Game_End_Defeat");


            default:
                return "Unknown Result";
        }
    }

    public static string GetTranslation(string _Key)
    {
        string rTranslation = Localization.instance.GetTranslation(_Key);

        // Only an exact empty string triggers the EN fallback; a null result is returned
        // unchanged.
        if(rTranslation==string.Empty)
        {
            rTranslation = Localization.instance.GetTranslation(_Key, "EN");
        }

        return rTranslation;
    }

    public static string GetStatistic(StatisticType _Type)
    {
        switch (_Type)
        {
            case StatisticType.MatchPlayed:
                return GetTranslation("Career_Stat_1");
            case StatisticType.NbWin:
                return GetTranslation("Career_Stat_2");
            case StatisticType.WinPercent:
                return GetTranslation("Career_Stat_3");
            case StatisticType.BestWinStreak:
                return GetTranslation("Career_Stat_4");
            case StatisticType.NbTouchDown:
                return GetTranslation("Career_Stat_5");
            case StatisticType.NbTouchDownPerMatch:
                return GetTranslation("Career_Stat_6");
            case StatisticType.NbTackle:
                return GetTranslation("Career_Stat_7");
            case StatisticType.NbTacklePerMatch:
                return GetTranslation("Career_Stat_8");
            case StatisticType.NbYard:
                return GetTranslation("Stats_end_game");
            default:
                return "Unknown Stat";
        }
    }

    public static string GetTournamentState(TournamentState _State)
    {
        switch (_State)
        {
            case TournamentState.QUARTER:
                return GetTranslation("Game_Quarter");
            case TournamentState.SEMIFINAL:
                return GetTranslation("Game_SemiFinal");
            case TournamentState.FINAL:
                return GetTranslation("Game_Final");
            // Any other state returns the untranslated literal.
            default:
                return "Qualification";
        }
    }

    public static string GetChallenge(EUnlockingMethod _Method, EUnlockingTimeframe _Timeframe, float _UnlockingGoal)
    {
        string rDescription;

        switch (_Method)
        {
            case EUnlockingMethod.TACKLE:
                rDescription = GetTranslation("Shop_Uniforms_Challenge10");
                break;
            case EUnlockingMethod.DISTANCE:
                rDescription = GetTranslation("Shop_Uniforms_Challenge7");
                break;
            case EUnlockingMethod.INTERCEPTION:
                rDescription = GetTranslation("Shop_Balls_Challenge5");
                break;
            case EUnlockingMethod.BALL_POSSESSION:
                rDescription = GetTranslation("Shop_Balls_Challenge8");
                break;
            case EUnlockingMethod.SCORE_TOUCHDOWN:
                rDescription = GetTranslation("Shop_Celebrations_Challenge4");
                break;
            case EUnlockingMethod.WIN:
                rDescription = GetTranslation("Shop_Uniforms_Challenge13");
                break;
            case EUnlockingMethod.PLAYED_GAMES:
                rDescription = GetTranslation("Shop_Balls_Challenge1");
                break;
            case EUnlockingMethod.REACH_RANK:
                rDescription = GetTranslation("Shop_Challenge_ReachRank");
                break;
            case EUnlockingMethod.PLAY_DAYS:
                rDescription = GetTranslation("Shop_Celebrations_Challenge1");
                break;
            case EUnlockingMethod.SCORE_OVERTIME_TOUCHDOWN:
                rDescription = GetTranslation("Shop_Uniforms_Challenge16");
                break;
            case EUnlockingMethod.CURRENCY:
            
                rDescription = GetTranslation("Shop_Uniforms_Challenge17");
                break;
            case EUnlockingMethod.SUBSCRIPTION:
                // Subscription returns at once, skipping both the # replacement and the one-game
                // suffix.
                return GetTranslation("Shop_Balls_Challenge18");
            default:
                rDescription = "Unknown Description";
                break;
        }

        if (_Method == EUnlockingMethod.REACH_RANK)
        {
            int lDivision;
            // The float goal is rounded up and read as a 1-based rank index: 4.2 becomes 5, which
            // reads table entry 4. Only the tier name is inserted, and the division is discarded.
            rDescription = rDescription.Replace("#", GetRank(RankingManager.Instance.GetRank(UnityEngine.Mathf.CeilToInt(_UnlockingGoal), out lDivision)));
        }
        else
        {
            // F0 formats with no decimals, so 12.6 shows as 13.
            rDescription = rDescription.Replace("#", _UnlockingGoal.ToString("F0"));
        }

        if (_Timeframe == EUnlockingTimeframe.ONE_GAME)
        {
            // The translated suffix is added in parentheses directly after the text, with no
            // space.
            rDescription += "(" + GetTranslation("Challenge_OneMatch") + ")";
        }

        return rDescription;
    }
}
