namespace hydra.adventure{using solnerex.core.draft.serialization;public class NoRecord:DraftResult{public NoRecord(){}}}
