/*
 * Tracks internet reachability as a singleton. The value comes from a registered provider when one
 * is set, and from Application.internetReachability otherwise. Start launches a coroutine that
 * rechecks every ten seconds, and setting or clearing the provider rechecks at once.
 * NetworkStatusChanged fires only when the new value differs from the stored one.
 */
using System.Collections;
using UnityEngine;

public class NetworkStatus : Singleton<NetworkStatus>
{
	private const float PollingPeriod = 10;

	public delegate void NetworkStatusChangedCallback();
	public event NetworkStatusChangedCallback NetworkStatusChanged;

	private NetworkReachability _reachability;
	public NetworkReachability Reachability { get { return _reachability; } }

	private INetworkStatusProvider _provider;

	public NetworkStatus()
	{
		Log.Info("Network status started " + Application.internetReachability);
		_reachability = Application.internetReachability;
	}

	public bool SetProvider(INetworkStatusProvider provider)
	{
		// Only one provider can be set at a time; a second registration is refused until the
		// current one is unset.
		if (_provider != null)
			return false;

		_provider = provider;
		DoCheck();
		return true;
	}

	public bool UnsetProvider(INetworkStatusProvider provider)
	{
		if (_provider != provider)
			return false;

		_provider = null;
		DoCheck();
		return true;
	}

	void Start()
	{
		StartCoroutine(CheckStatus());
	}

	private void DoCheck()
	{
		var newStatus = _provider != null ? _provider.GetReachability() : Application.internetReachability;
		
		if (newStatus != _reachability)
		{
			Log.Info("Network status changed from:{0} to:{1}", _reachability, newStatus);
			
			_reachability = newStatus;
			if (NetworkStatusChanged != null)
			{
				NetworkStatusChanged();
			}
		}
	}

	private IEnumerator CheckStatus()
	{
		while (true)
		{
			DoCheck();
			yield return new WaitForSeconds(PollingPeriod);
		}
	}
}
