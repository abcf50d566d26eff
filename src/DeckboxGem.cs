/*
 * In edit and play mode, each frame shows the gem object matching Gem and exactly one of the two
 * seat objects. If Gem matches none of the six listed values, every gem object is hidden.
 */
using UnityEngine;
using hydra.enums;

[ExecuteInEditMode]
public class DeckboxGem : MonoBehaviour
{
    public Colors Gem;
    public bool UseSeat2;

	[SerializeField]
	GameObject black;
	[SerializeField]
	GameObject blue;
	[SerializeField]
	GameObject green;
	[SerializeField]
	GameObject red;
	[SerializeField]
	GameObject white;
	[SerializeField]
	GameObject colorless;
	[SerializeField]
	GameObject seat1;
	[SerializeField]
	GameObject seat2;
    
    
	
	void Update()
	{
		// Each object is paired with the one Colors value written beside it.
		black.SetActive(Gem == Colors.Endurance);
		blue.SetActive(Gem == Colors.Intelligence);
		green.SetActive(Gem == Colors.Agility);
		red.SetActive(Gem == Colors.Strength);
		white.SetActive(Gem == Colors.Willpower);
		colorless.SetActive(Gem == Colors.Neutral);
        seat1.SetActive(!UseSeat2);
        seat2.SetActive(UseSeat2);

    }
}
