/*
 * Serves one player's TCP connection: the constructor starts a thread-pool loop that polls the
 * socket, XOR-decodes whatever arrives and dispatches it by its leading numeric id. A login
 * message gets the roster, sound setting, colour state and scores. A claim message binds the
 * connection to a free player slot. A ring-in is judged under a lock shared by all users, so the
 * player either wins the buzz or joins the queue. Changes to player records and to AppLogic run on
 * the UI thread through Dispatcher.Invoke, and Disconnect undoes the binding and hands the user to
 * AppLogic.
 */
using QuizBowlMatch.Model;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;

namespace QuizBowlMatch.ViewModel
{
    class NetworkUser
    {
        public TcpClient mClient;
        public bool mValidated = false;
        public bool mNeedToSendStatus = false;
        public PersonsData mPersons;
        public bool mRunning = false;
        public string mTempName;

        /// <summary>
        /// One key shared by every instance decodes all incoming messages.
        /// </summary>
        private static uint key = 119;
        private static object thisLock = new object();

        /// <summary>
        /// XORs each char with the key; applying it twice gives back the original, so one method
        /// serves both directions.
        /// </summary>
        public static string XOR_EncryptDecrypt(string str)
        {
            char[] strChar = str.ToCharArray();
            for (int i = 0; i < strChar.Length; i++)
            {
                strChar[i] ^= (char)key;
            }
            return new string(strChar);
        }

        /// <summary>
        /// Empty until a claim (id 5 or 6) binds a player record, and again after Disconnect clears
        /// it.
        /// </summary>
        public string Name
        {
            get
            {
                if (mPersons != null)
                    return mPersons.Name; 
                return "";
            }
        }

        public NetworkUser(TcpClient client)
        {
            mClient = client;
            // The receive loop starts at once on a pool thread; no start call is needed.
            ThreadPool.QueueUserWorkItem(OnLifeCycle, this);
        }

        /// <summary>
        /// Reset, SendHeartbeat, SendColorState and SendWinner write to the client of the user
        /// passed in, which need not be this one.
        /// </summary>
        public void Reset(NetworkUser nw)
        {
            SendData(nw.mClient, "6;1;");
        }

        public void SendHeartbeat(NetworkUser nw)
        {
            SendData(nw.mClient, "11;");
        }

        /// <summary>
        /// Sends "20;1" for true and "20;0" for false; login uses it to push AppLogic.mIsGreen.
        /// </summary>
        public void SendColorState(NetworkUser nw, bool state)
        {
            if (state)
            {
                SendData(nw.mClient, "20;1");
            }
            else
            {
                SendData(nw.mClient, "20;0");
            }
        }

        public void SendScores(int numTeams, 
                                string team1, string team2, string team3 = "", string team4 = "", string team5 = "",
                                string team6 = "", string team7 = "", string team8 = "", string team9 = "", string team10 = "")
        {
            // Player scores use id 21 and always carry ten slots: two teams scoring 10 and 5 give
            // "21;2;10;5;;;;;;;;".
            SendData(mClient, "21;" + numTeams.ToString() + ";" + team1 + ";" + team2 + ";" + team3 + ";" + team4 + ";" + team5 + ";" + team6 + ";" + team7 + ";" + team8 + ";" + team9 + ";" + team10);
        }
        

        public void SendWinner(NetworkUser nw)
        {
            SendData(nw.mClient, "5;1;");
        }

        /// <summary>
        /// The peer notice and player unbinding run only when a record is attached, and "0;" goes
        /// only to validated users. Unbinding runs synchronously on the UI thread: a queued player
        /// leaves the ring-in queue, then status and back-link are cleared and mPersons becomes
        /// null. Clearing mRunning ends the receive loop at its next check when called from another
        /// thread.
        /// </summary>
        public void Disconnect()
        {
            if (mPersons != null)
            {
                if (mValidated)
                {
                    SendData(mClient, "0;");
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        if (mPersons.Status == "Queue")
                        {
                            MainWindow.gInstance.RemovePlayerInQueue(mPersons.PlayerId, mPersons.Team);
                        }
                        mPersons.Status = "";
                        mPersons.mNetworkUser = null;
                        mPersons = null;
                    }));
            }//if

            mValidated = false;
            mNeedToSendStatus = false;
            mRunning = false;
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(() => 
                { 
                    // Exceptions from this hand-off are swallowed, so Disconnect always completes.
                    AppLogic.gInstance.Disconnect(this);
                }));
            }
            catch
            {

            }
           
        }

        /// <summary>
        /// Every path returns true, so this handler never ends the loop by itself. A non-numeric id
        /// or too few fields throws, and the receive loop logs it.
        /// </summary>
        private static bool ProcessMessage(NetworkUser nw, string msg)
        {
            string[] parts = msg.Split(';');
            int id = int.Parse(parts[0]);

            switch (id)
            {
                case 0:
                    {
                        // Kept for the team join in case 5, which passes it to OnJoined.
                        nw.mTempName = parts[1];
                        AppLogic.DebugLog("User Logging In: " + nw.mTempName);

                        // Individual mode answers with id 10 and the names only, e.g.
                        // "10;2;Ann;Bo;", and returns before sound, colour and scores are sent.
                        if (AppData.gInstance.UseIndividuals)
                        {
                            int numPlayers = AppLogic.gInstance.Data.NumPlayersIndividual;
                            string ind = "10;" + numPlayers.ToString() + ";";

                            for (int ctr = 0; ctr < numPlayers; ctr++)
                            {
                                ind += AppData.gInstance.IndividualsData.mPersons[ctr].Name + ";";
                            }
                            SendData(nw.mClient, ind);
                            return true;
                        }

                        // The drop-down index is zero-based: index 2 means 3 players per team.
                        int numPlayersPerTeam = AppLogic.gInstance.Data.PlayersPerTeamDropDownIndex + 1;

                        //"8;# teams;# players per team;team name;player 1; player 2..."
                        string cmd = "8;" + AppLogic.gInstance.GetNumTeams() + ";" + numPlayersPerTeam + ";";

                        // For two teams of one player this builds "8;2;1;Red;Amy;Blue;Ben;": each
                        // team name followed by its first numPlayersPerTeam player names.
                        for (int ctr = 0; ctr < AppLogic.gInstance.GetNumTeams(); ctr++)
                        {
                            cmd += AppData.gInstance.TeamsData[ctr].Name + ";";
                            for(int ctr1 = 0; ctr1 < numPlayersPerTeam; ctr1++)
                            {
                                cmd += AppData.gInstance.TeamsData[ctr].Players[ctr1].Name + ";";
                            }//for
                        }//for


                        SendData(nw.mClient, cmd);
                        // Sends "7;0" when the standard sound option is off, otherwise "7;"
                        // followed by the playback setting.
                        if (!AppData.gInstance.SndStandard)
                        {
                            SendData(nw.mClient, "7;0");
                        }
                        else
                        {
                            SendData(nw.mClient, "7;" + AppData.gInstance.SndPlaybackOn);
                        }

                        nw.SendColorState(nw, AppLogic.gInstance.mIsGreen);
                        // Scores for team indices 0 to 9 fill all ten slots, whatever the team
                        // count.
                        nw.SendScores(AppLogic.gInstance.GetNumTeams(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(0).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(1).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(2).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(3).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(4).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(5).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(6).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(7).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(8).ToString(),
                                      AppLogic.gInstance.mScoreManager.GetTeamScore(9).ToString());
                    }
                    break;

                // Binds to the first individual with this id that is not yet connected; an id that
                // does not parse becomes 0.
                case 6:
                    {
                        //"6;playerId";
                        string playerid = parts[1];
                        int iplayerid = 0;
                        int.TryParse(playerid, out iplayerid);
                        PersonsData spotAvailable = null;

                        foreach(PersonsData p in AppData.gInstance.IndividualsData.mPersons)
                        {
                            if (p.PlayerId == iplayerid && !p.IsConnected)
                            {
                                spotAvailable = p;
                                break;
                            } 
                        }
                      
                        if (spotAvailable == null)
                        {
                            // Refuses the claim; returning true keeps the connection open.
                            SendData(nw.mClient, "1;3");
                            return true;
                        }
                        // Flags and mPersons are set on this thread, then the record is updated on
                        // the UI thread; the success reply carries the mobile score display index.
                        nw.mValidated = true;
                        nw.mNeedToSendStatus = true;
                        nw.mPersons = spotAvailable;
                        Application.Current.Dispatcher.Invoke(new Action(() => { spotAvailable.Status = "Connected"; spotAvailable.mNetworkUser = nw; }));
                        SendData(nw.mClient, "1;1;" + AppData.gInstance.DisplayScoresOnMobileIndex);//send login success
                    }
                    break;
                // Only the first team whose id matches is searched, and the search stops after it
                // whether or not a free player was found.
                case 5:
                    {
                        //"5;team id;player id";
                        string teamid = parts[1];
                        string playerid = parts[2];

                        int iteamid = 0;
                        int iplayerid = 0;
                        int.TryParse(teamid, out iteamid);
                        int.TryParse(playerid, out iplayerid);
                        PersonsData spotAvailable = null; 

                        foreach (TeamData t in AppData.gInstance.TeamsData)
                        {
                            if (t.TeamId == iteamid)
                            {
                                foreach (PersonsData p in t.Players)
                                {
                                    if (p.PlayerId == iplayerid && !p.IsConnected)
                                    {
                                        spotAvailable = p;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        //first check if there is even a spot available for this team
                        if (spotAvailable == null)
                        {
                            SendData(nw.mClient, "1;3");
                            return true;
                        }

                        // Binds as in case 6, then after a 500 ms pause reports the join to
                        // AppLogic on the UI thread, with the team id and the name from the login
                        // message (null if none arrived).
                        nw.mValidated = true;
                        nw.mNeedToSendStatus = true;
                        nw.mPersons = spotAvailable;
                        Application.Current.Dispatcher.Invoke(new Action(() => { spotAvailable.Status = "Connected"; spotAvailable.mNetworkUser = nw; }));
                        SendData(nw.mClient, "1;1;" + AppData.gInstance.DisplayScoresOnMobileIndex);//send login success
                        Thread.Sleep(500);
                        Application.Current.Dispatcher.Invoke(new Action(() => { AppLogic.gInstance.OnJoined(nw, iteamid, nw.mTempName); }));
                    }
                    break;
                
                // The static lock serialises ring-ins from every user, so reading and setting
                // mWinnerSelected happen as one step.
                case 4: //Ring in
                    {
                        lock (thisLock)
                        {
                            // Expects an earlier claim to have set mPersons. A ring-in arriving
                            // while a buzz is already being answered is queued only when the
                            // all-ring-in option is on, and otherwise dropped.
                            if (!AppLogic.mTimeExpired && AppLogic.gInstance.mState == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED && AppLogic.mWinnerSelected)
                            {
                                //someone has already rung in, queue this player
                                if (AppData.gInstance.UseAllRingIn)
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        // Disconnect checks this status to take the player out of
                                        // the queue.
                                        nw.mPersons.Status = "Queue";
                                        MainWindow.gInstance.QueueRingin(nw.mPersons.Team, nw.mPersons.Name, nw.mPersons.PlayerId);
                                    }));
                                }
                            }
                            else if (!AppLogic.mWinnerSelected && !AppLogic.mTimeExpired)
                            {
                                // Outside these states a ring-in still counts when AppLogic.IsPro
                                // is false.
                                if (AppLogic.gInstance.mState == AppLogic.GameState.ST_TOSSUP_IDLE || AppLogic.gInstance.mState == AppLogic.GameState.ST_RINGIN_TEST || AppLogic.gInstance.mState == AppLogic.GameState.ST_INDIVIDUAL || !AppLogic.IsPro )
                                {
                                    bool isRingInAllowed = false;
                                    // In team mode the player's team must allow ringing in; in
                                    // individual mode any player may.
                                    if (!AppData.gInstance.UseIndividuals && AppLogic.gInstance.GetTeamData(nw.mPersons.Team).AllowedToRingIn)
                                    {
                                        isRingInAllowed = true;
                                    }
                                    if (AppData.gInstance.UseIndividuals)
                                    {
                                        isRingInAllowed = true;
                                    }

                                    // mWinnerSelected is set while the lock is held and before the
                                    // UI update, so the next ring-in to take the lock goes to the
                                    // queue branch or is ignored.
                                    if (isRingInAllowed)
                                    { 
                                        //alert other teams someone has won
                                        AppLogic.mWinnerSelected = true;
                            
                                        //Ring in success
                                        Application.Current.Dispatcher.Invoke(new Action(() => 
                                        {
                                            // Assigns State its current value, which runs the
                                            // State setter again without changing the state.
                                            AppLogic.gInstance.State = AppLogic.gInstance.State;
                        
                                            // Status is "Winner" followed by the team, e.g.
                                            // "Winner2" for team 2.
                                            nw.mPersons.Status = "Winner" + nw.mPersons.Team;
                        
                                            MainWindow.gInstance.SetWinner(nw.mPersons.Team, nw.mPersons.Name, nw.mPersons.PlayerId, true);
                                        }));


                                        // The same "5;1;" reply that SendWinner sends.
                                        SendData(nw.mClient, "5;1;");
                                    }
                                }
                            }
                        }
                    }
                    break;
                case 11://heartbeat
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sends a 4-byte length (BitConverter, machine byte order) and then the ASCII text,
        /// without XOR: "6;1;" is a length of 4 then 4 bytes. A client not marked connected gets
        /// nothing, and write errors are swallowed.
        /// </summary>
        public static void SendData(TcpClient c, string msg)
        {
            
            if (!c.Connected)
            {
                return;
            }
            NetworkStream ns = c.GetStream();
            

            //Original
            Byte[] sendBytes = Encoding.ASCII.GetBytes(msg);
            
            //the extra bits required
            Byte[] headerBytes = new Byte[4];

            //Header
            headerBytes = BitConverter.GetBytes(sendBytes.Length);


            try
            {
                //Send header
                ns.Write(headerBytes, 0, 4);
                //Send body
                ns.Write(sendBytes, 0, sendBytes.Length);
            }
            catch(Exception e)
            {
                //client disconnected
            }
        }

        /// <summary>
        /// Each pass polls with a zero timeout, first for an error and then for readability. A
        /// readable socket whose one-byte peek returns 0 was closed by the peer, so the loop
        /// disconnects and returns. A 10 ms sleep ends each pass, and any exception outside the
        /// read block breaks the loop and disconnects after it.
        /// </summary>
        private static void OnLifeCycle(object state)
        {
            NetworkUser nw = (NetworkUser)state;
            TcpClient c = nw.mClient;
            NetworkStream ns = c.GetStream();
            nw.mRunning = true;
            while (nw.mRunning)
            {
                try
                {
                    if (c.Client.Poll(0, SelectMode.SelectError))
                    {
                        AppLogic.DebugLog(nw.mPersons.Name + " : Poll Select Error");
                        nw.mRunning = false;
                    }
                    if (c.Client.Poll(0, SelectMode.SelectRead))
                    {
                        Byte[] peek = new Byte[1];
                        if (c.Client.Receive(peek, SocketFlags.Peek) == 0)
                        {
                            AppLogic.DebugLog(nw.mPersons.Name + " : Disconnected");
                            nw.mRunning = false;
                            nw.Disconnect();
                            return;
                        }
                        else
                        {
                            nw.mRunning = true;
                        }
                    }
                    //read incoming data
                    if (c.Client.Poll(0, SelectMode.SelectRead) && ns.CanRead)
                    {
                        // One Read of up to ReceiveBufferSize bytes is decoded as UTF-8,
                        // XOR-decoded and handled as one message; exceptions from reading or
                        // handling are logged here and the loop continues.
                        var bytes = new byte[c.ReceiveBufferSize];
                        try
                        {
                            int count = ns.Read(bytes, 0, c.ReceiveBufferSize);
                            string msg = System.Text.Encoding.UTF8.GetString(bytes, 0, count);
                            nw.mRunning = ProcessMessage(nw, XOR_EncryptDecrypt(msg));

                        }
                        catch (Exception e)
                        {

                            AppLogic.DebugLog(nw.mPersons?.Name + " : Read Empty " + e.Message);
                        }
                    }

                    Thread.Sleep(10);
                }
                catch (Exception e)
                {
                    if (nw != null)
                    {
                        if (nw.mPersons != null)
                        {
                            AppLogic.DebugLog("OnLifeCycle Exp1: " + nw.mPersons.Name + " : " + e.Message + "::" + e.InnerException);
                        }
                    }
                    AppLogic.DebugLog("OnLifeCycle Exp2: " + e.Message + "::" + e.InnerException);
                    break;
                }
            }//while
            nw.Disconnect();
        }
    }
}
