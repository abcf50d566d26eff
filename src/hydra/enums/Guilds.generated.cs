/*
 * Lists the guilds; None means no guild, and the guild renderers then show nothing.
 */
namespace hydra.enums
{
  public enum Guilds
  {
    Fighters,
    Mages,
    Thieves,
    None

  }
}
