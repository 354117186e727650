/*
 * Declares an empty flags enum and the interface that any reachability source implements.
 */
using System;
using UnityEngine;

[Flags]
public enum Features
{
	NONE = 0,
}

public interface INetworkStatusProvider
{
	NetworkReachability GetReachability();
}
