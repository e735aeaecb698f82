/*
 * Holds one two-player game: its game details plus a host and a guest, filled in place by
 * PLGameDataHelper.
 */
namespace PLGameDataObject
{
    public class PLGameData
    {

        /// <summary>
        /// Same fields as the challenge game except name.
        /// </summary>
        public class Game
        {
            public string type;
            public string status;
            public int size;
            public int current;
            public string gemType;
            public int gems;
            public long id;
        }

        public class Player
        {
            public string email;
            public bool isFriend;
            public double bestScore;
            public double averageScore;
            public int pos;
            public int previousPos;
            public int level;
            /// <summary>
            /// Derived from level by the helper, not read from input.
            /// </summary>
            public string ranking;
            public int winCount;
            public int loseCount;
            public int drawCount;
            public int gameCount;
            public int coinCount;
            public int gemCount;

            public string record;
            public string roles;
            public string log;
            public long id;
            public string refId;
            public string name;

            /// <summary>
            /// role through win come from the participant entry around the profile.
            /// </summary>
            public string role;
            public string status;
            public double score;
            public int win;
        }

        public Game game;
        public Player host;
        public Player guest;

        /// <summary>
        /// All three parts exist from the start; a side missing from the input stays an all-default
        /// Player rather than null.
        /// </summary>
        public PLGameData()
        {
            game = new Game();
            host = new Player();
            guest = new Player();
        }
    }
}
