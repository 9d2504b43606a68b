/*
 * Fills the generator with the config rows, one Add per table: shop items, with darts and boards
 * sharing DartsShop, then six cash packs, seven daily rewards, the achievements, the stages and
 * two weighted prize tables. Stage derives every stage from its index instead of listing it, and
 * the small factories fill each row's fixed values. Only Dart_01 and Board_01 start out owned,
 * which matches the count of 1 that GameContext gives darts_number and board_number by default.
 */
using jalriNor.Datas.Sqlites.Orm;

namespace jalriNor.Excel {
    /// <summary>
    /// The generated part: the config rows.
    /// </summary>
    public partial class DartsGenerator {
        protected override void Generate() {
            Add(Dart("Dart_01", "Basic Dart", 0, true),
                Dart("Dart_02", "Sparrow", 500, false),
                Dart("Dart_03", "Hawk", 1000, false),
                Dart("Dart_04", "Eagle", 2000, false),
                Dart("Dart_05", "Raven", 3000, false),
                Dart("Dart_10", "Falcon", 100, false),
                Dart("Dart_11", "Phoenix", 5000, false),
                Dart("Dart_12", "Dragon", 8000, false),
                Dart("Board_01", "Classic Board", 0, true),
                Dart("Board_04", "Wood Board", 3000, false),
                Dart("Board_05", "Gold Board", 5000, false),
                Dart("Board_06", "Crystal Board", 8000, false));
            // Ids "0" to "5" give the icons "coin_0" to "coin_5", and each pack's introduction is
            // its count, for example "1000 coins".
            Add(Cash("0", 1000, 1.99f), Cash("1", 3000, 4.99f), Cash("2", 7000, 9.99f),
                Cash("3", 15000, 19.99f), Cash("4", 40000, 49.99f), Cash("5", 90000, 99.99f));
            // Day 2 gives Dart_11 and day 7 gives Board_05; the other days give Cash, with
            // reward_num as the amount.
            Add(Day("1", "Cash", 100), Day("2", "Dart_11", 500), Day("3", "Cash", 200), Day("4", "Cash", 300),
                Day("5", "Cash", 400), Day("6", "Cash", 500), Day("7", "Board_05", 1000));
            // Each achievement's group is the part of its id before the first underscore, so
            // "medal_001" is in group "medal" and "trophy_004" in "trophy".
            Add(Acv("medal_001", "Stage Runner", "Pass 20 stages"),
                Acv("medal_002", "Sharp Shooter", "Win 25 quick matches"),
                Acv("medal_003", "Bull Hunter", "Hit 100 bulls in high score"),
                Acv("medal_004", "Regular", "Log in 7 days in a row"),
                Acv("medal_005", "Collector", "Own 4 darts"),
                Acv("medal_006", "Board Keeper", "Own 2 boards"),
                Acv("medal_007", "Treble Twenty", "Hit treble 20 50 times"),
                Acv("trophy_004", "Dart Master", "Own 8 darts"),
                Acv("trophy_005", "One Hundred and Eighty", "Score 180 in a turn 30 times"),
                Acv("trophy_006", "Board Master", "Own 4 boards"),
                Acv("trophy_007", "Champion", "Pass every stage"),
                Acv("trophy_008", "Veteran", "Pass 60 stages"));
            // One stage per index up to MAX_STAGE, so IDs 0 to 69.
            StageInfo[] stages = new StageInfo[StageChooseUIManager.MAX_STAGE];
            for (int i = 0; i < stages.Length; i++) {
                stages[i] = Stage(i);
            }
            Add(stages);
            // The prize board's Probability values add up to 70 and the board gifts' up to 4.
            Add(new PrizeBoardInfo { ID = 0, Content = "Cash_100", Probability = 30 },
                new PrizeBoardInfo { ID = 1, Content = "Cash_200", Probability = 20 },
                new PrizeBoardInfo { ID = 2, Content = "prize", Probability = 10 },
                new PrizeBoardInfo { ID = 3, Content = "Cash_500", Probability = 10 });
            Add(new BoardGiftInfo { ID = 0, Content = "Dart_10", Probability = 1 },
                new BoardGiftInfo { ID = 1, Content = "Board_04", Probability = 1 },
                new BoardGiftInfo { ID = 2, Content = "Cash_1000", Probability = 2 });
        }

        /// <summary>
        /// Every fifth stage is a bonus wheel; the others go round the kinds of game, from the
        /// second round on with a moving board or an obstacle.
        /// </summary>
        private static StageInfo Stage(int index) {
            string[][] kinds = {
                new[] { "x01", "Board501_01", "" + (101 + index / 10 * 100), "9" },
                new[] { "target", "BoardStage_01", "S20,D20,T20", "6" },
                new[] { "HS", "BoardHS_01", "" + (60 + index * 2), "6" },
                new[] { "snooker", "BoardStage_02", "1,2,3,4,5,6,7", "12" },
                new[] { "balloon", "Group_01", "", "5" },
            };
            // Every fifth index is a bonus; otherwise the kind is (index / 5 * 4 + index % 5) % 5,
            // so indexes 0 to 3 give x01, target, HS and snooker, index 5 gives balloon, 6 gives
            // x01, and 10 gives snooker.
            string[] kind = index % 5 == 4 ? new[] { "bonus", "BonusDartBoard", "", "1" } : kinds[(index / 5 * 4 + index % 5) % kinds.Length];
            // Moving starts at index 10, but never for a bonus or balloon stage; an even index
            // gets a board path, so 12 gets "Boardpath_06" (1 + 12 % 7), and an odd index gets the
            // obstacle, while 11 is a balloon and stays still.
            bool moving = index >= 10 && index % 5 != 4 && kind[0] != "balloon";
            return new StageInfo {
                ID = index, GameType = kind[0], BoardType = kind[1], TargetArea = kind[2], DartNumber = int.Parse(kind[3]),
                BoardPath = moving && index % 2 == 0 ? "Boardpath_0" + (1 + index % 7) : "",
                BoardSpeed = 1,
                ObstacleType = moving && index % 2 == 1 ? "Obstacle_01" : "",
                ObstaclePath = moving && index % 2 == 1 ? "Obstaclepath_01" : "",
                ObstacleSpeed = 1,
                Opened = index == 0,
            };
        }

        /// <summary>
        /// Boards are built with this too, so they get the same flight values as the darts.
        /// </summary>
        private static DartsShop Dart(string id, string name, int price, bool got) {
            return new DartsShop {
                id = id, icon = id, Ability = "", name = name, priceC = price, stable = 1, accracy = 1,
                tuowei = "", baoza = "", flyDuration = 0.5f, peekPercent = 0.3f, OverHead = 0.1f,
                totalRotation = 1, shakeStrenth = 1, Got = got,
            };
        }

        private static CashShop Cash(string id, int num, float price) {
            return new CashShop { id = id, icon = "coin_" + id, introduction = num + " coins", num = num, price = price };
        }

        private static DaliyReward Day(string id, string reward, int num) {
            return new DaliyReward { id = id, reward_id = reward, icon = "daily_" + id, reward_num = num };
        }

        private static AchievementInfo Acv(string id, string name, string description) {
            return new AchievementInfo { id = id, group_id = id.Substring(0, id.IndexOf('_')), name = name, description = description, pricemodel = id };
        }
    }
}
