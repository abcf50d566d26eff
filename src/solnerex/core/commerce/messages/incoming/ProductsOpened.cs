/*
 * Notification message that lists opened products, the items that resulted and an optional bag of
 * additional data, plus helpers that read that bag. GetDecrementItemCount looks up
 * "DecrementItemCount" and returns the stored value when it is a boolean. It returns true when the
 * dictionary is missing, the key is absent or the value has another type.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.collection;
using JsonFx.Json;
using UnityEngine;


namespace solnerex.core.commerce.messages.incoming {
[SolnerexJsonMessage(false)]
public class ProductsOpened : NetworkNotificationMessage 
{
    [JsonName("accountID")]
    public solnerex.core.account.AccountID AccountID;
    [JsonName("items")]
    public solnerex.core.collection.Item[] Items;
    [JsonName("products")]
    public solnerex.core.collection.Item[] Products;
    [JsonName("additionalData")]
    public Dictionary<string, object> AdditionalData;
}

public static class ProductsOpenedUtil
{
    private static bool tryGetAdditionalData(ProductsOpened message, string key, out object objValue)
    {
        // A message without additional data is treated the same as a missing key.
        if(message.AdditionalData == null)
        {
            objValue = null;
            return false;
        }

        return message.AdditionalData.TryGetValue(key, out objValue);
    }

    private static bool getBoolOrDefault(ProductsOpened message, string key, bool defaultValue)
    {
        var value = defaultValue;
        object rawValue;
        if(tryGetAdditionalData(message, key, out rawValue))
        {
            // A value of any other type, for example the string "false", is ignored and the
            // default stands.
            if(rawValue is bool)
                value = (bool)rawValue;
        }

        return value;
    }

    public static bool GetDecrementItemCount(this ProductsOpened message)
    {
        return getBoolOrDefault(message, "DecrementItemCount", true);
    }
}
}
