/*
 * Shows only the child icon matching the public Guild value, re-checked every frame; Awake hides
 * all three first, and Guilds.None leaves all three hidden.
 */
using hydra.enums;
using UnityEngine;

public class GuildIcon : MonoBehaviour
{
  [SerializeField]
  private GameObject fighterIcon;
  [SerializeField]
  private GameObject mageIcon;
  [SerializeField]
  private GameObject thiefIcon;

  public Guilds Guild;

  private void Awake()
  {
    setIcon(null);
  }

  private void Update()
  {
    setIcon(Guild);
  }

  private void setIcon(Guilds? guild)
  {
    fighterIcon.SetActive(guild == Guilds.Fighters && guild != null);
    mageIcon.SetActive(guild == Guilds.Mages && guild != null);
    thiefIcon.SetActive(guild == Guilds.Thieves && guild != null);
  }

}
