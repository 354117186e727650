/*
 * Singleton holding status definitions keyed by id, plus an initialisation flag.
 */
using System.Collections.Generic;
using LitJson;

public class StatusDefinitionFactory : DisposableSingleton<StatusDefinitionFactory>
{
    public Dictionary<string, StatusDefinition> statusesDictionary = new Dictionary<string, StatusDefinition>();

    bool hasInitialized = false;
}
