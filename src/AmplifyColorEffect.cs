/*
 * Exposes AmplifyColorBase as an edit-mode camera image effect component.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu( "Image Effects/Amplify Color" )]
[ImageEffectTransformsToLDR]
public sealed class AmplifyColorEffect : AmplifyColorBase
{
}
