using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The help and status messages shown by ModeManager.ShowMessage, one text per language slot:
/// English at 0, Portuguese at 1, as SelectableObjectsDisplayNames.GetLanguage reports them.
/// </summary>
public class MessageStrings
{
    private static readonly Dictionary<string, List<string>> messages =
        new Dictionary<string, List<string>>
    {
        {"LOADING_SCENE_PLEASE_WAIT", new List<string>{"Loading the scene, please wait...", "Carregando a cena, por favor aguarde..."}},
        {"SCREENSHOT_SAVED_NO_PATH", new List<string>{"Screenshot saved in ", "Imagem da tela salva em "}},
        {"ANOTATION_ERASER_HELP_MSG", new List<string>{"Drag over the strokes to erase them.", "Arraste sobre os traços para apagá-los."}},
        {"KEYBOARD_HELP_MSG", new List<string>{"Click where the note goes and type it. Enter ends the note, Shift+Enter starts a new line.", "Clique onde a nota deve ficar e digite. Enter termina a nota, Shift+Enter começa uma nova linha."}},
        {"NO_FILES_YET", new List<string>{"No saved files yet", "Nenhum arquivo salvo ainda"}},
        {"FILE_LIST_NEXT", new List<string>{"Next >>", "Próximos >>"}},
        {"FILE_LIST_PREV", new List<string>{"<< Previous", "<< Anteriores"}},
        {"LOADED_STATE_NO_DATE", new List<string>{"Loaded state of ", "Estado carregado de "}},
        {"SAVED_STATE_NO_DATE", new List<string>{"State saved at ", "Estado salvo em "}},
        {"DELETED_STATE", new List<string>{"Saved state deleted.", "Estado salvo apagado."}},
        {"HEART_HELP_MSG", new List<string>{"The marker shows the heartbeat: watch the heart open and close.", "O marcador mostra o batimento: veja o coração abrir e fechar."}}
    };

    /// <summary>
    /// Returns the message for key in the current language, or the key itself when it is unknown.
    /// </summary>
    public static string GetMessage(string key)
    {
        if (!messages.ContainsKey(key))
        {
            return key;
        }
        return messages[key][SelectableObjectsDisplayNames.GetLanguage()];
    }
}
