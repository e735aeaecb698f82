/*
 * Holds one game-history record: game details that include a date, a host, a single guest, a list
 * of guests and a separate player called me.
 */
using System;
using System.Collections.Generic;

namespace PLHistoryDataObject
{
    public class PLHistoryData
    {

        public class Game
        {
            public string name;
            public string type;
            public string status;
            public int size;
            public int current;
            public string gemType;
            public int gems;
            /// <summary>
            /// Unlike the other game types, this record carries a DateTime.
            /// </summary>
            public DateTime date;
            public long id;
        }

        /// <summary>
        /// Player fields as in the other game types, with no previousPos.
        /// </summary>
        public class Player
        {
            public string email;
            public bool isFriend;
            public double bestScore;
            public double averageScore;
            public int level;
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
            public string role;
            public string status;
            public double score;
            public int win;
            public int pos;
        }

        public Game game;
        public Player host;
        public Player guest;
        /// <summary>
        /// Starts empty and is separate from the single guest field.
        /// </summary>
        public List<Player> guestList;
        public Player me;

        /// <summary>
        /// All five reference fields are allocated here, so none starts null; their values stay at
        /// defaults until something fills them.
        /// </summary>
        public PLHistoryData()
        {
            game = new Game();
            host = new Player();
            guest = new Player();
            guestList = new List<Player>();
            me = new Player();
        }
    }
}
