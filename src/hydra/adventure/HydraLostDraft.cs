namespace hydra.adventure{using solnerex.core.draft.serialization;using JsonFx.Json;public class HydraLostDraft:DraftResult{[JsonName("draftType")]public string DraftType;public HydraLostDraft(){}}}
