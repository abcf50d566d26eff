/*
 * Command that asks each async data source to load and then waits until all of them report
 * Initialized, exposing progress along the way. Sources are kept in a set, so duplicates collapse
 * and Total counts distinct sources. On execution each source receives one Request call. Sources
 * that are already initialized are removed at once, and the rest are polled once per yield.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.commands;
using solnerex.core.networking;
using solnerex.core.util;
using JsonFx.Json;

namespace solnerex.core.data.async {
public class LoadAsyncData : Command, IHasProgress
{
    public readonly int Total;
    private readonly HashSet<IAsyncData> uninitializedDatas;

    public LoadAsyncData(params IAsyncData[] datas)
    {
        this.uninitializedDatas = new HashSet<IAsyncData>(datas);
        this.Total = this.uninitializedDatas.Count;
    }

    public LoadAsyncData(IEnumerable<IAsyncData> datas)
    {
        this.uninitializedDatas = new HashSet<IAsyncData>(datas);
        this.Total = this.uninitializedDatas.Count;
    }

    public ICollection<IAsyncData> PendingData { get { return this.uninitializedDatas; } }
    public int Remaining { get { return this.uninitializedDatas.Count; } }

    public float GetPercent()
    {
        // With no sources, progress is 1; for example, Total 4 with 1 remaining gives (4 - 1) / 4
        // = 0.75.
        return Total != 0 ? (float)(Total - Remaining) / Total : 1f;
    }

    protected override IEnumerator execute()
    {
        foreach(var each in this.uninitializedDatas) {
            each.Request();
        }

        this.uninitializedDatas.RemoveWhere(data => data.Initialized);

        while(this.uninitializedDatas.Count > 0) {
            yield return null;
            this.uninitializedDatas.RemoveWhere(data => data.Initialized);
        }
    }

    public override string ToString()
    {
        return string.Format("LoadAsyncData: Remaining: {0}:\n  {1}", PendingData.Count, PendingData.JoinString("\n  "));
    }
}
}
