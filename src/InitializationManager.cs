using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;

/// <summary>
/// Boots the game on its first use: loads the saved data model, starts the services and the
/// backend session. Idle until started, BootReady while connecting, OnlineReady once the session
/// is connected and the profile loaded.
/// </summary>
public class InitializationManager : Singleton<InitializationManager>
{
    public enum State
    {
        Idle,
        BootReady,
        OnlineReady
    }

    public State CurrentState { get; private set; }
    public string dataModelHash;
    public int dataModelVersion;

    readonly List<KeyValuePair<State, Action>> waiting = new List<KeyValuePair<State, Action>>();

    void Start()
    {
        KeyValueStorage.Init();
        LoadDataModel();
        Singleton<UserProfileManager>.instance.Init();
        Singleton<CurtainController>.instance.Init();
        SetState(State.BootReady);
        Singleton<SessionManager>.instance.ConnectionEvent += OnConnection;
        Singleton<SessionManager>.instance.Init();
    }

    // A new connection (after a logout) takes the game back to BootReady until it is connected.
    void OnConnection(SessionManager.ConnectedState connectedState)
    {
        if (connectedState == SessionManager.ConnectedState.Connected)
        {
            Singleton<EntityDefinitionFactory>.instance.Initialize();
            // Achievements are listened for from the first connection on; a new connection (after
            // a logout) waits for the listener to end, then starts it on the new player's trophies.
            Singleton<AchievementsListener>.instance.WaitUntilListenerEndCorrutine(Singleton<AchievementsListener>.instance.InitListener);
            SetState(State.OnlineReady);
            Singleton<FacebookManager>.instance.Initialize();
        }
        else if (connectedState == SessionManager.ConnectedState.Connecting && CurrentState == State.OnlineReady)
        {
            SetState(State.BootReady);
        }
    }

    void SetState(State state)
    {
        CurrentState = state;
        foreach (KeyValuePair<State, Action> entry in waiting.FindAll(e => e.Key <= state))
        {
            waiting.Remove(entry);
            entry.Value();
        }
    }

    // action runs at once when the state is already reached, otherwise when it is.
    public void ExecuteOnState(State state, Action action)
    {
        if (CurrentState >= state)
        {
            action();
        }
        else
        {
            waiting.Add(new KeyValuePair<State, Action>(state, action));
        }
    }

    // Loads the freshly downloaded data-model file.
    public IEnumerator DataModelConnect()
    {
        LoadDataModel();
        yield break;
    }

    // A missing or unreadable file leaves the hash empty, so the session downloads a new one.
    void LoadDataModel()
    {
        string path = DataModelFile.LocalPath;
        if (!File.Exists(path))
        {
            return;
        }
        try
        {
            DataModel dataModel = new DataModel();
            dataModel.Read(new TBinaryProtocol(new TMemoryBuffer(File.ReadAllBytes(path))));
            DataModel.SetCurrent(dataModel);
            dataModelHash = HashUtility.MD5(path);
            dataModelVersion = dataModel.ConfigDM.Version;
        }
        catch (Exception e)
        {
            Log.Error("InitializationManager: data model {0} unreadable: {1}", path, e.Message);
            dataModelHash = null;
        }
    }
}
