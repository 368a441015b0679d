/*
 * Adds nothing to GenericInterfaceController, so the instructions screen uses its behaviour as it
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsController : GenericInterfaceController {
}
