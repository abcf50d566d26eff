namespace hydra.adventure{using solnerex.core.draft.serialization;using JsonFx.Json;public class HydraWonDraft:DraftResult{[JsonName("draftType")]public string DraftType;public HydraWonDraft(){}}}
