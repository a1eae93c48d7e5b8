/*
 * Contract for showing or hiding a map selection menu and choosing a map by name.
 */
using UnityEngine;

public interface HistoryTimelineUniqueInterface
{
    void ShowMapSelectionMenu(bool show);
    void SelectMap(string mapName);
}
