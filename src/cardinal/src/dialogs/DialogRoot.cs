/*
 * Keeps the list of open dialogs and a shared modal backdrop. Open and OpenPushy instantiate a
 * dialog under instantiationRoot, add it to the list, and open it only after the modal's Open
 * coroutine finishes. Each frame, once no dialog remains open, the modal is closed, and after its
 * animation ends the instantiation root is deactivated. Clicks on the modal button go to the
 * IModalClickHandler on the most recently opened dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.dialogs;
using cardinal.src.common;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.ui.ugui;
using UnityEngine;

namespace cardinal.src.dialogs
{
	public class DialogRoot : MonoBehaviour
	{
		[SerializeField]
		private Transform instantiationRoot;
		[SerializeField]
		private GameObject modalObject;

		private IDialogModal modal;

		private readonly List<IDialog> dialogs = new List<IDialog>();
		private readonly HashSet<IDialog> autoEnd = new HashSet<IDialog>();

		private EventNotifierManager eventNotifierManager;

		private void Awake()
		{
			modal = GameObjectUtil.GetMonoInterface<IDialogModal>(modalObject);
			if (modal.Button != null)
			{
				modal.Button.onClick.AddListener(handleModalClick);
			}
		}

		private void Start()
		{
			Finder.FindOrThrow(out eventNotifierManager);
		}

		private void OnDestroy()
		{
			if (modal.Button != null)
			{
				modal.Button.onClick.RemoveAllListeners();
			}
		}

		private void handleModalClick()
		{
			// Closed or destroyed dialogs are pruned first so the topmost live dialog gets the
			// click; clicks during a modal animation are dropped.
			dialogs.RemoveAll(nullOrClosed);
			if (dialogs.Count > 0 && !modal.Animating)
			{
				IModalClickHandler handler = dialogs[dialogs.Count - 1].gameObject.GetComponent<IModalClickHandler>();
				if (handler != null)
				{
					handler.ModalClicked();
				}
			}
		}

		private void Update()
		{
			updateDialogRoot();
		}

		public IDialog Open(IDialog prefab, DataComposition data)
		{
			if (AnyOpen)
			{
				// Only logs; the new dialog still opens on top.
				Debug.LogError("Other dialogs are already open!");
			}
			return open(prefab, data);
		}

		private IDialog open(IDialog prefab, DataComposition data)
		{
			if (!instantiationRoot.gameObject.activeSelf)
			{
				instantiationRoot.gameObject.SetActive(true);
			}
			IDialog newDialog = prefab.Instantiate(instantiationRoot);
			newDialog.gameObject.ConfigureAnchor(RectTransformAnchorPreset.FullStretch());
			dialogs.Add(newDialog);
			StartCoroutine(waitForModalThenOpen(newDialog, modal, data));
			return newDialog;
		}

		public IDialog OpenPushy(IDialog prefab, DataComposition data)
		{
			if (AnyOpen)
			{
				// Existing dialogs are marked and closed. A marked dialog that is still waiting
				// for the modal is closed right after it opens in waitForModalThenOpen.
				autoEnd.UnionWith(dialogs);
				foreach (IDialog d in autoEnd)
				{
					d.Close();
				}
			}
			return open(prefab, data);
		}

		private IEnumerator waitForModalThenOpen(IDialog instance, IDialogModal modal, IDataComposition data)
		{
			yield return modal.Open();

			instance.Open(data);

			if (autoEnd.Contains(instance))
			{
				instance.Close();
			}
		}


		private void updateDialogRoot()
		{
			autoEnd.RemoveWhere(nullOrClosed);

			if (!AnyOpen)
			{
				// Shutdown takes two steps: one frame closes the modal, and later frames wait
				// until its fade finishes before hiding the root.
				if (modal.Active)
				{
					modal.Close();
				}
				else if (!modal.Animating)
				{
					if (instantiationRoot.gameObject.activeSelf)
					{
						instantiationRoot.gameObject.SetActive(false);
					}
				}
			}
		}

		private static bool nullOrClosed(IDialog dialog)
		{
			return !dialog.Exists() || dialog.State == DialogState.CLOSED;
		}

		public bool AnyOpen
		{
			get
			{
				// Reading AnyOpen also removes closed or destroyed dialogs from the list.
				dialogs.RemoveAll(nullOrClosed);
				return dialogs.Count > 0;
			}
		}
	}
}
