/*
 * Notification message carrying an invoice ID string and the list of purchased items read from
 * JSON 'items'.
 */
using System;
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.collection;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class ProductsPurchased : NetworkNotificationMessage
{
    [JsonName("invoiceID")]
    public String InvoiceID;

    [JsonName("items")]
    public List<Item> itemsPurchased;
}
