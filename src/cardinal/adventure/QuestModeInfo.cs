namespace cardinal.adventure{using JsonFx.Json;public class QuestModeInfo:DraftModeInfo{[JsonName("opponents")]public ExternalQuestOpponentInfo[] Opponents;public QuestModeInfo(){}}}
