using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TestScript : MonoBehaviour
{
#if ASSERT
	private IEnumerator Start()
	{
		bool ready = false;
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => { ready = true; });
		while (!ready)
		{
			yield return 0;
		}
		yield return StartCoroutine(TestKeyValueStorage());
	}

	IEnumerator TestKeyValueStorage()
	{
		KeyValueStorage.Init();
		KeyValueStorage kvs = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES);
		string testKey = "testKey";
		Assert.True(!kvs.Contains(testKey));
		Assert.True(kvs.GetValue<bool>(testKey, true));
		Assert.True(!kvs.GetValue<bool>(testKey, false));
		Assert.True(!kvs.GetValue<bool>(testKey, false));
		kvs.SetValue(testKey, true);
		Assert.True(kvs.GetValue<bool>(testKey, false));
		kvs.SetValue(testKey, false);
		Assert.True(!kvs.GetValue<bool>(testKey, false));
		Assert.True(kvs.Remove(testKey));
		Assert.True(!kvs.Remove(testKey));
		Assert.True(!kvs.Contains(testKey));
		bool done = false;
		string error = null;
		kvs.SetValueAsync<bool>(testKey, true, delegate (WorkQueue.Response response) { error = string.Empty; done = true; });
		while(!done)
		{
			yield return 0;
		}
		Assert.NotNull(error);
		Assert.True(kvs.GetValue<bool>(testKey, false));
		Assert.True(kvs.Remove(testKey));
		Log.Debug("Test Done!");
	}
#endif
}
