/*
 * Keeps one of two text implementations per language: for the listed languages the TypogenicText
 * objects are destroyed and the TextMesh ones kept, otherwise the reverse; I18N._ must already be
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextChoser : MonoBehaviour {

  public List<TypogenicText> typogenicTexts;
  public List<TextMesh> textMeshes;

  void Start() {
    if (I18N._.korean || I18N._.japanese || I18N._.chineseSimplified || I18N._.chineseTraditional || I18N._.russian || I18N._.turkish || I18N._.vietnamese || I18N._.thai) {
      foreach (var txt in typogenicTexts) Destroy(txt.gameObject);
    } else {
      foreach (var txt in textMeshes) Destroy(txt.gameObject);
    }
  }
}
