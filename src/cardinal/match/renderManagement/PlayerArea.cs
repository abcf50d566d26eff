/*
 * Requests that one player's entity be drawn as that player's avatar at this object's transform.
 * Once the match is initialized, each render update sets the entity's display mode to Avatar1 or
 * Avatar2, marks it shown and copies this transform into its configuration.
 */
using cardinal.renderer.configData;
using solnerex.core.match;
using solnerex.core.rendererManagement;
using UnityEngine;
using ConfigDictionary = System.Collections.Generic.IDictionary< solnerex.core.data.composition.DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration >;

namespace cardinal.match.renderManagement {
	public class PlayerArea : RenderRequester {
		[SerializeField]
		[Range( 0, 1 )]
		private int playerIndex;

		private solnerex.core.match.EntityComponent _playerEntity;

		/// <summary>
		/// Index 0 picks player one and any other value picks player two. The entity is cached only
		/// after the match is initialized, so earlier reads return null.
		/// </summary>
		private solnerex.core.match.EntityComponent playerEntity {
			get {
				if ( _playerEntity == null && match.Initialized ) {	
					_playerEntity = playerIndex == 0 ? 
						match.Entities.Player1.Player : 
						match.Entities.Player2.Player;
				}
				return _playerEntity;
			}
		}

		private HydraMatchData _match;

		private HydraMatchData match {
			get => _match == null ? ( _match = HydraMatchData.Find() ) : _match;
		}

		public override int Layer => 0;

		protected override void updateCards( ConfigDictionary cards ) {
			if ( match.Initialized ) {
				var config = getConfig( cards, playerEntity );
				var avatarData = config.GetOne< ModeData >();

				// Index 0 gets Avatar1; otherwise the mode is set to Avatar2 through a second
				// lookup of the same ModeData.
				if ( playerIndex == 0 ) {
					avatarData.Mode = ModeData.DisplayMode.Avatar1;
				} else {
					config.GetOne< ModeData >().Mode = ModeData.DisplayMode.Avatar2;
				}

				config.Show = true;
				config.Transform = new GlobalTransform( transform );
			}
		}
	}
}
