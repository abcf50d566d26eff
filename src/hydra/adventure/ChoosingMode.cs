namespace hydra.adventure{using solnerex.core.draft.serialization;public class ChoosingMode:DraftSubState{public ChoosingMode(){}}}
