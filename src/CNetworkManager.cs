/*
 * Connects to Photon, tracks the players of the current room in a six-slot table, and runs a room
 * state machine and chat over RPCs. Photon callbacks lead from connection to the lobby, and then
 * to a chat, random or friend room chosen by m_nJoinRoomType. In a game room, OnJoinedRoom puts
 * the local player in slot 0 and sends its data buffered to the others. Send and Player methods
 * call PV.RPC, and the matching Recv handlers find the sender's slot by ID and pass results to UI
 * managers looked up by tag or name. Only the master client broadcasts room-state changes and runs
 * the ready countdown ticks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using LitJson;
using ExitGames.Client.Photon;


// ---------------------------------------------------------------------
//
// CLASS : CNetworkManager
// DESC : Photon 통신 클래스
//
// ---------------------------------------------------------------------

public class CNetworkManager : MonoBehaviour
{
    /// <summary>
    /// Set by InitNetwork through PhotonView.Get. Every RPC in this class goes through it, so
    /// InitNetwork must have run before any send or receive.
    /// </summary>
    public PhotonView   PV;

    /// <summary>
    /// Local player state. OnJoinedRoom resets it to LIVE and copies it into slot 0.
    /// </summary>
    int     m_nMyState = CSystemConfig.MULTI_STATE.LIVE;
    /// <summary>
    /// Set by SetMyName. OnJoinedLobby copies it to the Photon nickname, and OnJoinedRoom stores it
    /// in slot 0.
    /// </summary>
    string  m_strMyName;
    int     m_nMyScore = 0;
    int     m_nMyGameScore = 0;

    /// <summary>
    /// Ready countdown value. SendReadyCount and OnMasterClientSwitched set it to 5, NextReadyCount
    /// lowers it once per second, and RecvRoomInfo overwrites it.
    /// </summary>
    int     m_nStateValue = 0;
    bool    m_bIsInit = false;

    /// <summary>
    /// Room popup. Most handlers check activeSelf before calling its CUIPopupMultiRoom, so updates
    /// are dropped while it is hidden.
    /// </summary>
    public GameObject   m_goMultiRoom;

    /// <summary>
    /// Photon player ID of the local player. It stays -1 until OnJoinedRoom sets it.
    /// </summary>
    int     m_nID = -1;
    /// <summary>
    /// One slot per room member, matching the MaxPlayers of 6 used for game rooms. Slots are found
    /// by nID through GetPlayerIndex. A cleared slot has bActive false and nID -1.
    /// </summary>
    MultiPlayerInfo[]   m_mpiData = new MultiPlayerInfo[6];

    /// <summary>
    /// Found by tag in InitNetwork. It supplies the max, go and boost speeds sent to other players.
    /// </summary>
    CGamePlayManager    m_cGPM;

    /// <summary>
    /// OnJoinedLobby reads this to pick the room: NONE joins the chat room, RANDOM joins a random
    /// game room and SPECIFY joins the friend room.
    /// </summary>
    int     m_nJoinRoomType = CSystemConfig.MULTI_JOINTYPE.RANDOM;

    /// <summary>
    /// Written by ChangeRoomState, by OnJoinedRoom (WAITING) and by RecvRoomInfo. The Update checks
    /// and the RPC handlers branch on it.
    /// </summary>
    public int      m_nRoomState = CSystemConfig.MULTI_ROOM_STATE.NONE;

    /// <summary>
    /// Runs only on a connected master client. While WAITING with two or more players, it hides the
    /// single-start button every frame. While READYCOUNT, it falls back to WAITING once fewer than
    /// two players remain.
    /// </summary>
    void Update()
    {
        if(!PhotonNetwork.connected)
            return;

        if(!PhotonNetwork.player.isMasterClient)
            return;

        if(m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.WAITING)
        {
            if(PhotonNetwork.room.playerCount >= 2)
            {
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().HideBtnSingleStart();
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateMasterClientMarkAll();
            }
        }
        else if(m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT)
        {
            if(PhotonNetwork.room.playerCount >= 2)
            {
                // There are still enough players, so the countdown keeps going.
                return;
            }

            // Cancels the countdown. Because this client is master, ChangeRoomState also sends
            // WAITING to the others, and the pending NextReadyCount tick stops because it only
            // acts in READYCOUNT.
            ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.WAITING);

            if(m_goMultiRoom.activeSelf)
            {
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().ShowBtnSingleStart();
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateRoomMsg(CLanguageManager.GetLanguage("SystemMsg0006"));
            }
        }

    }








    // ---------------------------------------------------------------------
    //                          MULTI PLAYER INFO
    // ---------------------------------------------------------------------

    // 멀티플레이를 위한 플레이어 정보들을 초기화한다.
    public void InitPlayerInfo()
    {
        // Clears all six slots. strName is left as it was, so the old name can still be read by
        // index.
        for(int a=0; a<m_mpiData.Length; a++)
        {
            m_mpiData[a].bActive = false;
            m_mpiData[a].nID = -1;
            m_mpiData[a].nCharacter = -1;
            m_mpiData[a].nState = CSystemConfig.MULTI_STATE.LIVE;
            m_mpiData[a].nScore = 0;
            m_mpiData[a].nGameScore = 0;
            m_mpiData[a].nReadyState = CSystemConfig.MULTIROOM_READY.NOT;
        }
    }

    // 해당 플레이어 정보를 초기화한다.
    public void InitPlayerInfoByIndex(int nIndex)
    {
        // nIndex must be 0 to 5. Any other value makes the array access throw
        // IndexOutOfRangeException.
        m_mpiData[nIndex].bActive = false;
        m_mpiData[nIndex].nID = -1;
        m_mpiData[nIndex].nCharacter = -1;
        m_mpiData[nIndex].nState = CSystemConfig.MULTI_STATE.LIVE;
        m_mpiData[nIndex].nScore = 0;
        m_mpiData[nIndex].nGameScore = 0;
        m_mpiData[nIndex].nReadyState = CSystemConfig.MULTIROOM_READY.NOT;
    }

    // 플레이어 정보를 초기화한다.
    public void InitGamePlayer()
    {
        // Resets only the per-round fields, state and game score. ID, character, name, total score
        // and ready state stay.
        for(int a=0; a<m_mpiData.Length; a++)
        {
            m_mpiData[a].nState = CSystemConfig.MULTI_STATE.LIVE;
            m_mpiData[a].nGameScore = 0;
        }
    }


    // 로컬 플레이어 이름을 설정한다.
    public void SetMyName(string strName)
    {
        m_strMyName = strName;
    }

    // 로컬 플레이어 이름을 반환한다.
    public string GetMyName()
    {
        return m_strMyName;
    }


    // 로컬 플레이어 ID를 반환한다.
    public int GetMyID()
    {
        return m_nID;
    }

    // 로컬 플레이어 Index를 반환한다.
    public int GetMyIndex()
    {
        // Returns 0 once OnJoinedRoom has placed the local player in slot 0.
        return GetPlayerIndex(m_nID);
    }

    // MasterClient 여부
    public bool IsMasterClient()
    {
        return PhotonNetwork.isMasterClient;
    }


    // 준비상태를 설정한다.
    public void SetReadyByID(int nID, int nState)
    {
        // Ready changes for IDs that are not in the table are dropped.
        int nIndex = GetPlayerIndex(nID);
        if(nIndex < 0)
            return;
        m_mpiData[nIndex].nReadyState = nState;
    }
    public int GetReadyByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        // An unknown ID reads as not ready.
        if(nIndex < 0)
            return CSystemConfig.MULTIROOM_READY.NOT;
        
        return m_mpiData[nIndex].nReadyState;
    }
    public int GetReadyByIndex(int nIndex)
    {
        return m_mpiData[nIndex].nReadyState;
    }



    // 멀티플레이 플레이어 정보를 설정한다.
    public void SetPlayerInfo(int nIndex, int nID, int nCharacter, string strName, int nState, int nScore = 0, int nGameScore = 0, float fMaxSpeed = 0.0f, float fGoSpeed = 0.0f, float fBoostSpeed = 0.0f)
    {
        // Overwrites the whole slot and marks it active. The in-game fields (state change NONE,
        // boost off, acceleration and distance 0) are reset, so a re-sent player starts clean.
        m_mpiData[ nIndex ].bActive = true;
        m_mpiData[ nIndex ].nID = nID;
        m_mpiData[ nIndex ].nCharacter = nCharacter;
        m_mpiData[ nIndex ].strName = strName;
        m_mpiData[ nIndex ].nState = nState;
        m_mpiData[ nIndex ].nScore = nScore;
        m_mpiData[ nIndex ].nGameScore = nGameScore;
        m_mpiData[ nIndex ].nGameState = CSystemConfig.GAME_STATE_CHANGE.NONE;
        m_mpiData[ nIndex ].bGameBoost = false;
        m_mpiData[ nIndex ].fGameAcceleration = 0.0f;
        m_mpiData[ nIndex ].fGameMaxSpeed = fMaxSpeed;
        m_mpiData[ nIndex ].fGameGoSpeed = fGoSpeed;
        m_mpiData[ nIndex ].fGameBoostSpeed = fBoostSpeed;
        m_mpiData[ nIndex ].fGameDistance = 0.0f;
    }

    /// <summary>
    /// Adds or updates a player. If nID already has a slot, that slot is rewritten. Otherwise the
    /// first inactive slot is used, and the result is -1 when all six are taken. Example: slots 0
    /// and 1 hold IDs 1 and 3 and ID 5 arrives, so it goes to slot 2 and 2 is returned.
    /// </summary>
    public int SetPlayerInfo(int nID, int nCharacter, string strName, int nState, int nScore = 0, int nGameScore = 0, float fMaxSpeed = 0.0f, float fGoSpeed = 0.0f, float fBoostSpeed = 0.0f)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex != -1)
        {
            SetPlayerInfo(nIndex, nID, nCharacter, strName, nState, nScore, nGameScore, fMaxSpeed, fGoSpeed, fBoostSpeed);
            return nIndex;
        }

        for(int a=0; a<m_mpiData.Length; a++)
        {
            if(!m_mpiData[ a ].bActive)
            {
                SetPlayerInfo(a, nID, nCharacter, strName, nState, nScore, nGameScore, fMaxSpeed, fGoSpeed, fBoostSpeed);
                return a;
            }
        }
        // Reached only when no slot is free, and nIndex is still -1 from the lookup.
        return nIndex;
    }

    public int AddPlayerScore(int nID, int nScore)
    {
        // For an unknown ID the current score reads as -1 and nothing is stored. Example: nScore
        // 10 returns 9.
        int nNewScore = GetPlayerScoreByID(nID) + nScore;
        SetPlayerScoreByID(nID, nNewScore);
        return nNewScore;
    }

    // 해당 플레이어 정보를 초기화한다.
    public void InitPlayerInfoByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return;
        }
        InitPlayerInfoByIndex(nIndex);
    }

    // 해당 플레이어가 게임 안에 있는지 여부
    public bool IsActivePlayerByIndex(int nIndex)
    {
        return m_mpiData[ nIndex ].bActive;
    }
    
    // 해당 플레이어가 게임 안에 있는지 여부
    public bool IsActivePlayerByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return false;
        }
        return m_mpiData[ nIndex ].bActive;
    }

    // 해당 플레이어 ID를 반환한다.
    public int GetPlayerIDByIndex(int nIndex)
    {
        return m_mpiData[ nIndex ].nID;
    }

    // 해당 플레이어 ID를 반환한다.
    public int GetPlayerIDByID(int nID)
    {
        // Returns nID itself when it is in the table and -1 otherwise, so this works as a
        // membership test.
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return -1;
        }

        return m_mpiData[ nIndex ].nID;
    }

    // 해당 플레이어 캐릭터를 반환한다.
    public int GetPlayerCharacterByIndex(int nIndex)
    {
        return m_mpiData[ nIndex ].nCharacter;
    }
    
    // 해당 플레이어 캐릭터를 반환한다.
    public int GetPlayerCharacterByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return -1;
        }
        return m_mpiData[ nIndex ].nCharacter;
    }

    // 해당 플레이어 점수를 반환한다.
    public int GetPlayerScoreByIndex(int nIndex)
    {
        return m_mpiData[ nIndex ].nScore;
    }

    // 해당 플레이어 점수를 설정한다.
    public int SetPlayerScoreByID(int nID, int nScore)
    {
        // Returns the stored score, or -1 when the ID has no slot.
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return -1;
        }
        m_mpiData[ nIndex ].nScore = nScore;
        return nScore;
    }

    // 해당 플레이어 점수를 반환한다.
    public int GetPlayerScoreByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return -1;
        }

        return m_mpiData[ nIndex ].nScore;
    }

    // 해당 플레이어 게임점수를 반환한다.
    public int GetPlayerGameScoreByIndex(int nIndex)
    {
        return m_mpiData[ nIndex ].nGameScore;
    }

    // 해당 플레이어 게임점수를 반환한다.
    public int GetPlayerGameScoreByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex == -1)
        {
            return -1;
        }

        return m_mpiData[ nIndex ].nGameScore;
    }

    // ID에 맞는 플레이어 Index를 리턴한다.
    public int GetPlayerIndex(int nID)
    {
        // Linear scan that returns the first slot whose nID matches. Cleared slots hold -1, so a
        // lookup for -1 returns the first cleared slot, not -1.
        int nIndex = -1;

        for(int a=0; a<m_mpiData.Length; a++)
        {
            if(m_mpiData[a].nID == nID)
            {
                nIndex = a;
                break;
            }
        }

        return nIndex;
    }



    // 네트워크 연결 여부
    public bool IsConnect()
    {
        return PhotonNetwork.connected;
    }

    // 멀티플레이어 정보를 반환한다.
    public MultiPlayerInfo GetMultiPlayInfo(int nIndex)
    {
        return m_mpiData[nIndex];
    }

    // 멀티 플레이어 수를 반환한다.
    public int GetRoomPlayerCnt()
    {
        return PhotonNetwork.room.playerCount;
    }

    // 현재 방 상태를 리턴한다.
    public int GetRoomState()
    {
        return m_nRoomState;
    }

    public string GetRoomName()
    {
        return PhotonNetwork.room.name;
    }
    


    // ID로 방 안에 있는 플레이어인지 아닌지 유무 반환
    public bool IsActivePlayer(int nID)
    {
        // Checks Photon's room player list rather than m_mpiData, so it reflects who is actually
        // in the room, independent of the slot table.
        for(int a=0; a<PhotonNetwork.playerList.Length; a++)
        {
            if(GetPlayerID(a) == nID)
            {
                return true;
            }
        }
        return false;
    }
    
    // 해당 Index에 맞는 ID 반환
    public int GetPlayerID(int nIndex)
    {
        // Indexes PhotonNetwork.playerList. These positions are not slot indexes of m_mpiData.
        return PhotonNetwork.playerList[ nIndex ].ID;
    }
    
    // 해당 Index의 PhotonPlayer 정보 전체 반환
    public PhotonPlayer GetOtherPlayerInfo(int nIndex)
    {
        // otherPlayers leaves out the local player, so its indexes differ from playerList and from
        // the slots.
        return PhotonNetwork.otherPlayers[ nIndex ];
    }
       
    // 해당 Index의 PhotonPlayer ID 반환
    public int GetOtherPlayerID(int nIndex)
    {
        return PhotonNetwork.otherPlayers[ nIndex ].ID;
    }
    
    // 다른 플레이어 수 반환
    public int GetOtherPlayerCnt()
    {
        return PhotonNetwork.otherPlayers.Length;
    }

    // nID에 맞는 닉네임 반환
    public string GetPlayerNameByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex < 0)
        {
            // Placeholder shown for an ID that has no slot.
            return "----";
        }

        return GetPlayerNameByIndex(nIndex);
    }
    
    // 해당 Index의 닉네임 반환
    public string GetPlayerNameByIndex(int nIndex)
    {
        return m_mpiData[nIndex].strName;
    }


    // 해당 플레이어의 상태값 설정
    public void SetPlayerStateByID(int nID, int nState)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex < 0)
        {
            return;
        }

        m_mpiData[ nIndex ].nState = nState;
    }

    // 해당 플레이어 게임 정보 상태값 반환
    public bool IsPlayerGameOverByID(int nID)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex < 0)
        {
            // An ID with no slot is reported as game over, the same as a DEAD player.
            return true;
        }

        if(m_mpiData[ nIndex ].nState == CSystemConfig.MULTI_STATE.DEAD)
        {
            return true;
        }

        return false;
    }

    // 해당 플레이어의 상태값 설정
    public void SetPlayerStateByIndex(int nIndex, int nState)
    {
        m_mpiData[ nIndex ].nState = nState;
    }

    // 해당 플레이어 게임 정보 상태값 반환
    public bool IsPlayerGameOverByIndex(int nIndex)
    {
        if(m_mpiData[ nIndex ].nState == CSystemConfig.MULTI_STATE.DEAD)
        {
            return true;
        }

        return false;
    }


    // 히당 플레이어의 게임 점수 상태값 설정
    public void SetGameScoreByID(int nID, int nGameScore)
    {
        int nIndex = GetPlayerIndex(nID);
        if(nIndex < 0)
        {
            return;
        }
        m_mpiData[ nIndex ].nGameScore = nGameScore;
    }

    // 해당 플레이어의 게임 점수 상태값 설정
    public void SetGameScoreByIndex(int nIndex, int nGameScore)
    {
        m_mpiData[ nIndex ].nGameScore = nGameScore;
    }

    // 해당 Index가 마스터인지 확인
    public bool IsMasterPlayerByIndex(int nIndex)
    {
        Debug.Log("[" + nIndex + "] ID : " + m_mpiData[ nIndex ].nID + ", MasterID : " + GetMasterID());
        // Compares the slot's ID with the room's masterClientId. A cleared slot (-1) never matches
        // a real ID.
        if(m_mpiData[ nIndex ].nID == GetMasterID())
        {
            return true;
        }
        return false;
    }

    // 마스터 ID 반환
    public int GetMasterID()
    {
        return PhotonNetwork.room.masterClientId;
    }






    // ---------------------------------------------------------------------
    //                          MULTI GAME METHOD
    // ---------------------------------------------------------------------

    // 초기화
    public void InitNetwork()
    {
        // GamePlayManager
        m_cGPM = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>();

        // PV is taken before connecting so RPCs are possible as soon as a room is joined. The
        // connection result arrives later in OnConnectedToPhoton or OnFailedToConnectToPhoton.
        PV = PhotonView.Get(this);
        PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "3.0");
    }



    // 게임 시작 (Single 모드 하고 같이 합침)
    public void ChangeRoomStateGamePlaying()
    {
        // Takes effect only when the current state is OUT, because of the guard in
        // ChangeRoomState.
        ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.GAMESTART);
    }

    // 방 상태 변경
    public void ChangeRoomState(int nState)
    {
        // On the master, the requested state is sent to Others before the local guards run. Each
        // receiver then applies the same guards to its own state. OUT is accepted only from
        // WAITING or READYCOUNT, GAMESTART only from OUT and AWARDS only from GAMESTART. Any other
        // state is set unconditionally. Example: in WAITING, a request for AWARDS changes nothing
        // locally, but a master still sends it.
        int nBefore = m_nRoomState;

        if(PhotonNetwork.player.isMasterClient)
        {
            // 모두에게 방 상태 변경을 전송
            PV.RPC("RecvChangeRoomState", PhotonTargets.Others, nState);
        }

        // Entering OUT hides popups, starts the in-game countdown and sends this client's speeds
        // to the others.
        if(nState == CSystemConfig.MULTI_ROOM_STATE.OUT)
        {
            if(nBefore == CSystemConfig.MULTI_ROOM_STATE.WAITING || nBefore == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT)
            {
                // 방 상태 변경
                m_nRoomState = nState;

                GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().HidePopup();
                GameObject.Find("UIInGameMulti").GetComponent<CUIInGameMultiManager>().StartCountdown();
                // Others store these speeds under the sender's slot in RecvPlayerInfo.
                PV.RPC("RecvPlayerInfo", PhotonTargets.Others, m_cGPM.GetMaxSpeed(), m_cGPM.GetGoSpeed(), m_cGPM.GetBoostSpeed());
            }
        }
        else if(nState == CSystemConfig.MULTI_ROOM_STATE.GAMESTART)
        {
            if(nBefore == CSystemConfig.MULTI_ROOM_STATE.OUT)
            {
                // 방 상태 변경
                m_nRoomState = nState;
            }
        }
        else if(nState == CSystemConfig.MULTI_ROOM_STATE.AWARDS)
        {
            if(nBefore == CSystemConfig.MULTI_ROOM_STATE.GAMESTART)
            {
                m_nRoomState = nState;
                GameObject.Find("UIInGameMulti").GetComponent<CUIInGameMultiManager>().StartAwards();
            }
        }
        else
        {
            // 방 상태 변경
            m_nRoomState = nState;
        }
        

    }


    // 서버로 게임 오버 상태를 보냄
    public void SendGameOver(int nScore, int nBonusScore)
    {
        // Slot 0 is the local player. RecvGameOver marks the sender DEAD locally too, because it
        // is sent to All, so game over is sent only once per round.
        if(m_mpiData[ 0 ].nState == CSystemConfig.MULTI_STATE.DEAD)
            return;

        // All includes this client, so the local table and UI are marked DEAD as well.
        PV.RPC("RecvGameOver", PhotonTargets.All, nScore, nBonusScore);
    }

    // 서버로 어워드 보냄
    public void SendAwards()
    {
        if(!PhotonNetwork.player.isMasterClient)
            return;

        ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.AWARDS);
    }

    // 서버로 게임 결과 화면 보냄
    public void SendRoomWaiting()
    {
        if(!PhotonNetwork.player.isMasterClient)
            return;

        ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.WAITING);
    }


    // 레디여부 전송
    public void SendReady(int nState)
    {
        // Sends the local ID. RecvReadyState drops the message if the sender's ID differs from it.
        PV.RPC("RecvReadyState", PhotonTargets.All, m_nID, nState) ;
    }

    // 시작 카운트 다운 전송
    public void SendReadyCount()
    {
        if(!PhotonNetwork.player.isMasterClient)
            return;

        // The state must be READYCOUNT before the first tick, because NextReadyCount only counts
        // in that state. The master receives its own RecvReadyCount (All), which starts the
        // one-second tick chain.
        ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.READYCOUNT);
        m_nStateValue = 5;
        PV.RPC("RecvReadyCount", PhotonTargets.All, m_nStateValue);
    }

    // 캔디 획득 전송 (********** 미사용) **********
    public void SendAddScore(int nScore)
    {
        // OthersBuffered keeps the call on the server so players who join later also receive it.
        PV.RPC("RecvAddScore", PhotonTargets.OthersBuffered, m_nID, nScore);
    }



    // 채팅 전송
    public void SendChat(int nCharacterIndex, string strNick, string strMsg)
    {
        PV.RPC("RecvChat", PhotonTargets.All, nCharacterIndex, strNick, strMsg);
    }

    // 채팅 정보 전송
    public void SendChatInfo(int nType, string strMsg)
    {
        // Sent to Others only, so the sender does not see its own notice.
        PV.RPC("RecvChatInfo", PhotonTargets.Others, nType, strMsg);
    }




    // 방 나가기
    public void LeaveRoom()
    {
        // NONE makes the next OnJoinedLobby go to the chat room.
        m_nJoinRoomType = CSystemConfig.MULTI_JOINTYPE.NONE;
        CUserInfo.SetMultiplayer(false);
        PhotonNetwork.LeaveRoom();

        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().HidePopup();
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowMultiPlayLobby();
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().ShowInterAd();

    }

    // 채팅 방 초기화를 위해 조인로비부터 다시 시작
    public void JoinGameRoom(int nType = CSystemConfig.MULTI_JOINTYPE.RANDOM)
    {
        // The room type is stored first because OnJoinedLobby, which runs after leaving and
        // rejoining the lobby, reads it to pick the next room.
        m_nJoinRoomType = nType;
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.JoinLobby();

    }

    // 레디 전 카운트다운 이루어지는 상태
    public void ChangeRoomStateCountdown()
    {
        // From WAITING or READYCOUNT this starts the game countdown, and a master also sends OUT
        // to the others.
        ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.OUT);
    }

    // 레디 카운트 다운을 1초마다 진행한다.
    private IEnumerator NextReadyCount(int nCount)
    {
        // One countdown tick, run only on the master. Each broadcast count comes back through
        // RecvReadyCount and starts the next tick. Example: SendReadyCount shows 5, ticks send 4,
        // 3, 2, 1, and the fifth tick reaches 0 and switches to OUT, five seconds after 5 was
        // shown.
        yield return new WaitForSeconds(1.0f);

        // If the state changed meanwhile, for example when Update fell back to WAITING, the chain
        // stops here.
        if(m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT)
        {
            m_nStateValue--;

            if(m_nStateValue == 0)
            {
                ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.OUT);
            }
            else
            {
                PV.RPC("RecvReadyCount", PhotonTargets.All, m_nStateValue);
            }
        }
    }



    // ---------------------------------------------------------------------
    //                          GAME PLAY METHOD
    // ---------------------------------------------------------------------

    // 해당 플레이어 마우스입력
    public void InputMouse(int nState)
    {
        // Sent to All. Receivers find the sender's slot by ID and pass the state to the in-game
        // manager.
        PV.RPC("RecvInputMouse", PhotonTargets.All, nState);
    }

    // 해당 플레이어 죽음
    public void PlayerDead(int nDistance)
    {
        PV.RPC("RecvPlayerDead", PhotonTargets.All, nDistance);
    }

    // 해당 플레이어 부스터
    public void PlayerBoost(bool bBoost)
    {
        PV.RPC("RecvPlayerBoost", PhotonTargets.All, bBoost);
    }






    public void Logout()
    {
        // A disconnect leads to OnDisconnectedFromPhoton, which clears the table and returns to
        // the title scene.
        if(PhotonNetwork.connected)
            PhotonNetwork.Disconnect();
    }







    // ---------------------------------------------------------------------
    //                          PHOTON CALLBACK
    // ---------------------------------------------------------------------
// ----------------------- Network Method -----------------------

    public void OnConnectedToPhoton()
    {
        // Resets the join type so the first lobby join goes to the chat room.
        m_nJoinRoomType = CSystemConfig.MULTI_JOINTYPE.NONE;
    }

    void OnConnectionFail(DisconnectCause cause)
    {
        // The localized message is followed by the enum name of the disconnect cause on a new
        // line.
        string strMsg = CLanguageManager.GetLanguage("SystemMsg0020") + "\n" + cause.ToString();
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(strMsg, CSystemConfig.NOTICE_STATE.ONE);
    }

    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        string strMsg = CLanguageManager.GetLanguage("SystemMsg0020") + "\n" + cause.ToString();
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(strMsg, CSystemConfig.NOTICE_STATE.ONE);
    }


    public void JoinRoom()
    {
        // Marks multiplayer on. Friend mode stops here. Otherwise a connected client goes straight
        // to the lobby UI, and an unconnected one starts connecting.
        CUserInfo.SetMultiplayer(true);
        if(CUserInfo.GetMultiType() == (int)CSystemConfig.MULTI_TYPE.FRIEND)
        {
            return;
        }

        if(PhotonNetwork.connected)
        {
            Debug.Log("Player Cnt : " + PhotonNetwork.countOfPlayers + ", Room Cnt : " + PhotonNetwork.countOfRooms);
            GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().JoinedLobby();
        }
        else
        {
            InitNetwork();
        }
    }

    public void FriendRoom()
    {
        CUserInfo.SetMultiplayer(true);
        if(!IsConnect())
        {
            return;
        }
        // Needs an existing connection. SPECIFY makes OnJoinedLobby call JoinFriendRoom.
        JoinGameRoom(CSystemConfig.MULTI_JOINTYPE.SPECIFY);
    }

    // 친구와 방 생성 또는 입장
    public void JoinFriendRoom()
    {
        // Creates a hidden room under the stored friend room name. If a room with that name
        // exists, creation fails and OnPhotonCreateRoomFailed joins it by name, so the first
        // friend creates the room and later ones join.
        RoomOptions roomops = new RoomOptions();
        roomops.IsOpen = true;              //입장가능여부
        roomops.IsVisible = false;          //보이는 유무
        roomops.CleanupCacheOnLeave = true;     // 같은 ID가 들어왔을 때 이전에 저장했던 정보 제거
        roomops.MaxPlayers = 6;             // 최대 플레이어 수
        roomops.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() {
            { "RoomType", "FRIEND" },
        };
        // Lists RoomType among the lobby properties so JoinRandomRoom can filter on it.
        roomops.CustomRoomPropertiesForLobby = new [] { "RoomType" };

        TypedLobby typedLobby = new TypedLobby();
        typedLobby.Type = LobbyType.Default;
        PhotonNetwork.CreateRoom(CUserInfo.GetMultiFriendRoomName(), roomops, typedLobby);
    }


    // 채팅방 입장
    public void JoinChatRoom()
    {
        ExitGames.Client.Photon.Hashtable expectedRoomProperties = new ExitGames.Client.Photon.Hashtable() {
            { "RoomType", "CHAT" },
        };
        // Matches only rooms whose RoomType is CHAT and whose max players is 100. If none is
        // found, OnPhotonRandomJoinFailed creates one.
        PhotonNetwork.JoinRandomRoom(expectedRoomProperties, 100);
    }

    // 채팅방 생성
    public void CreateChatRoom()
    {
        RoomOptions roomops = new RoomOptions();
        roomops.IsOpen = true;              //입장가능여부
        roomops.IsVisible = true;          //보이는 유무
        roomops.CleanupCacheOnLeave = true;     // 같은 ID가 들어왔을 때 이전에 저장했던 정보 제거
        roomops.MaxPlayers = 100;             // 최대 플레이어 수
        roomops.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() {
            { "RoomType", "CHAT" },
        };
        roomops.CustomRoomPropertiesForLobby = new [] { "RoomType" };

        TypedLobby typedLobby = new TypedLobby();
        typedLobby.Type = LobbyType.Default;
        // A null name lets the server assign one.
        PhotonNetwork.CreateRoom(null, roomops, typedLobby);   // 이름은 자동 생성 (친구 방 이름과 겹치지 않게)
    }


    // 방 생성 실패인 경우 : 같은 이름의 방을 만들 때 실패
    void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        // Handles every failed CreateRoom in this class, not only the friend room, and always
        // retries with the friend room name.
        PhotonNetwork.JoinRoom(CUserInfo.GetMultiFriendRoomName());
    }


    void OnJoinedLobby()
    {
        Debug.Log("OnJoinedLobby");
        // The nickname is set before any room is joined, so the chat join notice in OnJoinedRoom
        // carries it.
        PhotonNetwork.player.name = m_strMyName;
        if(m_nJoinRoomType == CSystemConfig.MULTI_JOINTYPE.NONE)
        {
            JoinChatRoom();
        }
        else if(m_nJoinRoomType == CSystemConfig.MULTI_JOINTYPE.RANDOM)
        {
            ExitGames.Client.Photon.Hashtable expectedRoomProperties = new ExitGames.Client.Photon.Hashtable() {
                { "RoomType", "RANDOM" },
            };
            // Filters for random game rooms with a max of 6 players.
            PhotonNetwork.JoinRandomRoom(expectedRoomProperties, 6);
        }
        else if(m_nJoinRoomType == CSystemConfig.MULTI_JOINTYPE.SPECIFY)
        {
            JoinFriendRoom();
        }
    }

    public void OnConnectedToMaster()
    {
    }

    void OnPhotonRandomJoinFailed()
    {
        // A failed chat join creates a chat room. Any other failed random join creates a random
        // game room.
        if(m_nJoinRoomType == CSystemConfig.MULTI_JOINTYPE.NONE)
        {
            Debug.Log("OnPhotonRandomJoinFailed ChatRoom");
            CreateChatRoom();
            return;
        }


        RoomOptions roomops = new RoomOptions();
        roomops.IsOpen = true;              //입장가능여부
        roomops.IsVisible = true;           //보이는 유무
        roomops.CleanupCacheOnLeave = true; // 같은 ID가 들어왔을 때 이전에 저장했던 정보 제거
        roomops.MaxPlayers = 6;    // 최대 플레이어 수
        roomops.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() {
            { "RoomType", "RANDOM" },
        };
        roomops.CustomRoomPropertiesForLobby = new [] { "RoomType" };

        TypedLobby typedLobby = new TypedLobby();
        typedLobby.Type = LobbyType.Default;
        PhotonNetwork.CreateRoom(null, roomops, typedLobby);   // 방이 없으면 생성함. 인자가 null 이면 자동으로 이름생성.
    }





    public void OnJoinedRoom()
    {
        // Chat 또는 게임
        ExitGames.Client.Photon.Hashtable operationData = PhotonNetwork.room.customProperties;
        // Chat rooms only announce the player and show the lobby UI. Game rooms record the local
        // ID, reset the table and publish the local player.
        if(((string)operationData["RoomType"]).Equals("CHAT"))
        {
            SendChatInfo(CSystemConfig.MULTI_CHATINFO.ADD, PhotonNetwork.player.name);
            GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().JoinedLobby();
        }
        else
        {
            Debug.Log("OnJoinedRoom() called by PUN: " + PhotonNetwork.room.name);
            m_nID = PhotonNetwork.player.ID;
            m_nMyState = CSystemConfig.MULTI_STATE.LIVE;
            Debug.Log("My ID : " + m_nID);


            // The table is cleared before slot 0 is filled, so entries from a previous room are
            // gone. RecvUsersInfo then places other players in later free slots.
            InitPlayerInfo();
            SetPlayerInfo(0, m_nID, CUserInfo.GetUsingCharacter(), GetMyName(), m_nMyState, CUserInfo.GetMultiScore(), m_nMyGameScore, m_cGPM.GetMaxSpeed(), m_cGPM.GetGoSpeed(), m_cGPM.GetBoostSpeed());
            // OthersBuffered so that players who join later also receive this player. Game score
            // starts at 0.
            PV.RPC("RecvUsersInfo", PhotonTargets.OthersBuffered, m_nID, CUserInfo.GetUsingCharacter(), GetMyName(), CSystemConfig.MULTI_STATE.LIVE, CUserInfo.GetMultiScore(), 0, m_cGPM.GetMaxSpeed(), m_cGPM.GetGoSpeed(), m_cGPM.GetBoostSpeed());


            Debug.Log("Boost Speed : " + m_cGPM.GetBoostSpeed());


            // Master and non-master both start in WAITING.
            if(!PhotonNetwork.player.isMasterClient)
            {
                m_nRoomState = CSystemConfig.MULTI_ROOM_STATE.WAITING;
            }
            else
            {
                Debug.Log("MasterClient");
                m_nRoomState = CSystemConfig.MULTI_ROOM_STATE.WAITING;
            }

            GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowMultiRoom();
        }

    }


    // 서버와 연결이 끊어지면
    public void OnDisconnectedFromPhoton()
    {
        // Clears all slots and multiplayer mode, then returns to the title scene with the
        // multiplayer popup shown.
        m_bIsInit = false;
        InitPlayerInfo();


        CUserInfo.SetMultiplayer(false);
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.TITLE);
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().HidePopup();
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowMultiplayer();
    }


    // 다른 플레이어가 방을 나간다.
    public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        ExitGames.Client.Photon.Hashtable operationData = PhotonNetwork.room.customProperties;
        if(((string)operationData["RoomType"]).Equals("CHAT"))
        {
            string strMsg = otherPlayer.name + CLanguageManager.GetLanguage("SystemMsg0024");

            // 12-hour stamp. Example: 13:05 gives "PM 01:05", 12:30 gives "PM 12:30" and 00:15
            // gives "AM 00:15".
            System.DateTime TodayTime = System.DateTime.Now;
            int nHour = TodayTime.Hour;
            int nMinute = TodayTime.Minute;
            string strTime = "AM ";
            if(nHour >= 12)
            {
                if(nHour > 12)
                    nHour = nHour - 12;
                strTime = "PM ";
            }
            strTime += nHour.ToString("00") + ":" + nMinute.ToString("00");

            GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().DisplayChatInfoMsg(strMsg, strTime);
        }


        // The index is read before the slot is cleared. The room board leaves out the local slot
        // 0, hence the -1. Example: a leaver in slot 3 is board entry 2.
        int nIndex = GetPlayerIndex(otherPlayer.ID);
        InitPlayerInfoByID(otherPlayer.ID);
        int nSelected = nIndex - 1;    // 현재 유저 선택한 Index (Room Index로 주기 위해 -1 )

        for(int a=0; a<PhotonNetwork.otherPlayers.Length; a++)
        {
            Debug.Log("[" + a + "] OtherID : " + PhotonNetwork.otherPlayers[a].ID);
        }
        // With only this client left, the room shows the waiting message.
        if(m_goMultiRoom.activeSelf && PhotonNetwork.room.playerCount <= 1)
        {
            m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().RoomMsgWait();
        }




        // In the room states the leaver's board entry is hidden. During play the leaver is marked
        // GIVEUP in the in-game UI.
        if((m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.WAITING || m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT))
        {
            if(m_goMultiRoom.activeSelf)
            {
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().HideUsersBoard(nSelected);
            }
        }
        else if((m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.GAMESTART || m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.OUT))
        {
            GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().SetPlayerStateByID(otherPlayer.ID, CSystemConfig.MULTIPLAY_RESULT_STATE.GIVEUP, 0, 0);
        }
    }

    public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Debug.Log(TRLib.Time.GetDebugNowTime() + "OnMasterClientSwitched");

        if((m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.WAITING || m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT))
        {
            // The master marks on the room board are refreshed for every player.
            m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateMasterClientMarkAll();
        }


        // 현재 마스터가 됐으며 시작카운트 중이라면
        if(PhotonNetwork.player.isMasterClient && m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT)
        {
            // 인원부족 남음
            if(PhotonNetwork.room.playerCount == 1)
            {
                // No other player is present, so the WAITING change is only applied locally.
                ChangeRoomState(CSystemConfig.MULTI_ROOM_STATE.WAITING);
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateRoomMsg("WAIT");
            }
            else
            {
                // Ticks only run on the master's client, so the new master restarts the count at
                // 5. Its own RecvReadyCount starts the tick chain again.
                m_nStateValue = 5;
                PV.RPC("RecvReadyCount", PhotonTargets.All, m_nStateValue);
            }
        }
    }


    // 방이 가득차서 들어가지 못했다면
    void OnPhotonMaxCccuReached()
    {
        // Shows a localized notice when the connection is refused because the player limit was
        // reached.
        GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("SystemMsg0010"), CSystemConfig.NOTICE_STATE.ONE);
    }

// ----------------------- RPC Call Method -----------------------


    [PunRPC]
    private void RecvJoinedRoom(int nID, int nCharacter, string strName, int nState, int nScore, int nGameScore, PhotonMessageInfo info)
    {
        Debug.Log("RecvJoinedPlayer");
        // Accepted only when the claimed ID is the sender's own. Speeds keep their default of 0.
        if(info.sender == null || info.sender.ID != nID)
        {
            return;
        }
        int nIndex = SetPlayerInfo(nID, nCharacter, strName, nState, nScore, nGameScore);
        int nSelected = nIndex - 1;    // 현재 유저 선택한 Index (Room Index로 주기 위해 -1 )


        // Only the master reacts. In the room states it updates the board entry. Otherwise, with
        // exactly two players, it moves the in-game UI to the ready scene.
        if(PV != null && PhotonNetwork.player.isMasterClient)
        {
            if(m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.WAITING || m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT)
            {
                GameObject.FindGameObjectWithTag("UIPopupMultiRoom").GetComponent<CUIPopupMultiRoom>().UpdateUsersBoard(IsActivePlayerByIndex(nIndex), nSelected, GetPlayerCharacterByIndex(nIndex), strName, GetPlayerScoreByIndex(nIndex));
            }
            else if(PhotonNetwork.room.playerCount == 2)
            {
                GameObject.Find("UIInGameMulti").GetComponent<CUIInGameMultiManager>().ChangeReadyScene();
            }
        }
    }

    // 다른 플레이어 정보를 받는다.
    [PunRPC]
    private void RecvUsersInfo(int nID, int nCharacter, string strName, int nState, int nScore, int nGameScore, float fMaxSpeed, float fGoSpeed, float fBoostSpeed, PhotonMessageInfo info)
    {

        Debug.Log("RecvUsersInfo nID : " + nID);
        // Drops an echo of the local player's own data.
        if(m_nID == nID)
        {
            return;
        }

        if(info.sender == null || info.sender.ID != nID)
        {
            return;
        }

        // Adds or updates the sender's slot, then refreshes its board entry (slot minus 1), the
        // master mark and the room message.
        int nIndex = SetPlayerInfo(nID, nCharacter, strName, nState, nScore, nGameScore, fMaxSpeed, fGoSpeed, fBoostSpeed);
        int nSelected = nIndex - 1;    // 현재 유저 선택한 Index (Room Index로 주기 위해 -1 )

        if(m_goMultiRoom.activeSelf)
        {
            m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateUsersBoard(IsActivePlayerByIndex(nIndex), nSelected, GetPlayerCharacterByIndex(nIndex), strName, GetPlayerScoreByIndex(nIndex));


            m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateMasterClientMark(nIndex);
            m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().ShowRoomMsg();
        }

    }

    // 방 상태 정보를 받는다.
    [PunRPC]
    private void RecvRoomInfo(int nState, int nValue, PhotonMessageInfo info)
    {
        Debug.Log("RecvRoomInfo nState : " + nState + ", Value : " + nValue);
        // Only the master may set room state and countdown value.
        if(info.sender == null || !info.sender.isMasterClient)
        {
            return;
        }
        m_nRoomState = nState;
        m_nStateValue = nValue;
    }

    // 레디 시간 카운트
    [PunRPC]
    private void RecvReadyCount(int nCount, PhotonMessageInfo info)
    {
        // Counts from any client other than the master are ignored. Every client shows the count,
        // and the master, which also receives this call, schedules the next tick.
        if(info.sender == null || !info.sender.isMasterClient)
        {
            return;
        }

        if(m_goMultiRoom.activeSelf)
        {
            string strCountMsg = string.Format(CLanguageManager.GetLanguage("SystemMsg0007"), nCount);
            m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateRoomMsg(strCountMsg);
        }



        // 마스터가 카운트 다운을 진행한다.
        if(PhotonNetwork.player.isMasterClient)
        {
            // The coroutine works on m_nStateValue, which this client keeps and lowers itself.
            StartCoroutine(NextReadyCount(m_nStateValue));
        }
    }

    // 방 상태 변경
    [PunRPC]
    private void RecvChangeRoomState(int nState, PhotonMessageInfo info)
    {
        // Sent by the master to Others. Each receiver runs the same ChangeRoomState guards against
        // its own current state.
        if(info.sender == null || !info.sender.isMasterClient)
        {
            return;
        }
        ChangeRoomState(nState);
    }


    // 다른 플레이어의 게임점수 전송 (미사용) 고고허스키는 한번에 모두 전송이라서
    [PunRPC]
    void RecvGameScore(int nID, int nGameScore, PhotonMessageInfo info)
    {
        // Accepted only when the claimed ID is the sender's own.
        if(info.sender == null || info.sender.ID != nID)
        {
            return;
        }
        SetGameScoreByID(nID, nGameScore);
        GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().SetPlayerGameScoreByID(nID, nGameScore);
    }

    [PunRPC]
    void RecvGameOver(int nScore, int nBonusScore, PhotonMessageInfo info)
    {
        // The ID comes from the sender, not the payload. The sender receives this too (All), which
        // SendGameOver relies on to avoid a second send.
        int nID = info.sender.ID;

        SetPlayerStateByID(nID, CSystemConfig.MULTI_STATE.DEAD);
        GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().SetPlayerStateByID(nID, CSystemConfig.MULTI_STATE.DEAD, nScore, nBonusScore);
    }

    // 각각의 플레이어 준비 상태 전송
    [PunRPC]
    private void RecvReadyState(int nID, int nState, PhotonMessageInfo info)
    {
        // The ready state is stored in any room state, but the board is only updated in WAITING or
        // READYCOUNT.
        if(info.sender == null || info.sender.ID != nID)
        {
            return;
        }
        SetReadyByID(nID, nState);

        Debug.Log("RecvReadyState 00 State : " + m_nRoomState);
        if(m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.WAITING || m_nRoomState == CSystemConfig.MULTI_ROOM_STATE.READYCOUNT)
        {
            Debug.Log("RecvReadyState 01 State : " + m_nRoomState);
            int nIndex = GetPlayerIndex(nID);
            GameObject.FindGameObjectWithTag("UIPopupMultiRoom").GetComponent<CUIPopupMultiRoom>().UpdateReady(nIndex, nState);
        }
    }

    // 사탕 획득한 플레이어의 점수 수신 (********** 미사용 ****************)
    [PunRPC]
    private void RecvAddScore(int nID, int nScore, PhotonMessageInfo info)
    {
        Debug.Log("[" + nID + "]RecvAddScore Score : " + nScore);
        // Accepted only when the claimed ID is the sender's own.
        if(info.sender == null || info.sender.ID != nID)
        {
            return;
        }
        int nNewScore = AddPlayerScore(nID, nScore);
        int nIndex = GetPlayerIndex(nID);
        if(nIndex >= 0)
        {
            if(m_goMultiRoom.activeSelf)
            {
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().UpdateUserScore(nIndex, nNewScore);
            }
        }
    }


    // 마우스 입력
    [PunRPC]
    private void RecvInputMouse(int nState, PhotonMessageInfo info)
    {
        // The sender's slot is passed on as found, which is -1 if the sender has no slot.
        int nID = info.sender.ID;
        int nIndex = GetPlayerIndex(nID);
        GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().SetGameState(nIndex, nState);
    }


    [PunRPC]
    private void RecvPlayerDead(int nDistance, PhotonMessageInfo info)
    {
        int nID = info.sender.ID;
        int nIndex = GetPlayerIndex(nID);
        
        GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().PlayerDead(nIndex, nDistance);
    }

    [PunRPC]
    private void RecvPlayerBoost(bool bBoost, PhotonMessageInfo info)
    {
        int nID = info.sender.ID;
        int nIndex = GetPlayerIndex(nID);
        GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().PlayerBoost(nIndex, bBoost);
    }




    // 플레이어 정보를 전달한다.
    [PunRPC]
    private void RecvPlayerInfo(float fMaxSpeed, float fGoSpeed, float fBoostSpeed, PhotonMessageInfo info)
    {
        // Receives the speeds sent when the room enters OUT and applies them to the sender's slot
        // in the in-game UI.
        int nID = info.sender.ID;
        int nIndex = GetPlayerIndex(nID);

        GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().SettingGamePlayer(nIndex, fMaxSpeed, fGoSpeed, fBoostSpeed);
    }


    // 채팅 수신
    [PunRPC]
    private void RecvChat(int nCharacterIndex, string strNick, string strMsg, PhotonMessageInfo info)
    {
        int nID = info.sender.ID;

        ExitGames.Client.Photon.Hashtable operationData = PhotonNetwork.room.customProperties;
        
        // In a chat room the message gets a 12-hour timestamp. Messages from this client, which
        // also receives the call (All), are shown as its own. In a game room the text is
        // "nick:msg" and goes to the room popup, or to the in-game chat when the popup is hidden.
        if(((string)operationData["RoomType"]).Equals("CHAT"))
        {
            System.DateTime TodayTime = System.DateTime.Now;
            int nHour = TodayTime.Hour;
            string strTime = "AM ";
            if(nHour >= 12)
            {
                if(nHour > 12)
                    nHour = nHour - 12;
                strTime = "PM ";
            }
            strTime += nHour.ToString("00") + ":" + System.DateTime.Now.Minute.ToString("00");

            if(PhotonNetwork.player.ID == nID)
            {
                GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().DisplayMyChatMsg(strMsg, strTime);
            }
            else
            {
                GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().DisplayChatMsg(nCharacterIndex, strNick, strMsg, strTime);
            }
        }
        else
        {
            string strResult = strNick + ":" + strMsg;
            if(m_goMultiRoom.activeSelf)
            {
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().DisplayChat(strResult);
            }
            else
            {
                GameObject.Find("UICommonInGame").GetComponent<CUICommonInGameManager>().DisplayInGameChat(strResult);
            }
        }



    }

    // 채팅 및 게임에 대한 정보 수신
    [PunRPC]
    private void RecvChatInfo(int nType, string strMsg, PhotonMessageInfo info)
    {
        string strResult = strMsg;
        // For ADD, the localized suffix is appended to the player name carried in strMsg.
        if(nType == CSystemConfig.MULTI_CHATINFO.ADD)
        {
            strResult = strMsg + CLanguageManager.GetLanguage("SystemMsg0023");
        }


        ExitGames.Client.Photon.Hashtable operationData = PhotonNetwork.room.customProperties;
        
        if(((string)operationData["RoomType"]).Equals("CHAT"))
        {
            System.DateTime TodayTime = System.DateTime.Now;
            int nHour = TodayTime.Hour;
            int nMinute = TodayTime.Minute;
            Debug.Log(TodayTime.ToString());
            string strTime = "AM ";
            if(nHour >= 12)
            {
                if(nHour > 12)
                    nHour = nHour - 12;
                strTime = "PM ";
            }
            strTime += nHour.ToString("00") + ":" + nMinute.ToString("00");
            
            GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().DisplayChatInfoMsg(strResult, strTime);
        }
        else
        {
            // Game room: shown in the room popup if it is open, otherwise in the in-game chat.
            if(m_goMultiRoom.activeSelf)
            {
                m_goMultiRoom.GetComponent<CUIPopupMultiRoom>().DisplayChat(strMsg);
            }
            else
            {
                GameObject.Find("UICommonInGame").GetComponent<CUICommonInGameManager>().DisplayInGameChat(strResult);
            }
        }
    }

}
