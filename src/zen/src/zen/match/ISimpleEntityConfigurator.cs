/*
 * Callbacks SimpleEntities uses to set up the playmat, each player and every other entity.
 */
using solnerex.core.match;

namespace zen.src.zen.match {
public interface ISimpleEntityConfigurator {
    void ConfigurePlaymat(EntityComponent composition);
    void ConfigurePlayer(EntityComponent composition, int playerIndex);
    void ConfigureEntity(EntityComponent composition);
}
}
