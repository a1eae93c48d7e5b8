/*
 * Colours a country map and switches overlays for each step of a multi-lesson course on society
 * and energy. Every step selection first clears all overlays, runs PutColorOnMap and selects the
 * map. Then one branch, chosen by lesson and part, either shows fixed overlays or paints a data
 * map from one of eleven static tables. For a data map the whole map turns grey, each key of the
 * table is coloured by GetColorForValue from its first string and the table's "min" and "max"
 * rows, and one matching overlay is shown. Initialize selects the map once after the base set-up.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Uses the inherited selectManager, cameraHover and overlays members. Lesson 3 indexes overlays up
/// to 20, so the list needs at least 21 entries, or that step throws.
/// </summary>
public class GeoSociedadeUniqueManager : GeografiaMapasUniqueManager
{
    /// <summary>
    /// Selected through selectManager in Initialize and again at the start of every step. Nothing
    /// in this class assigns it, so it must be set from outside; Unity serializes a public field,
    /// which lets it be set in the Inspector.
    /// </summary>
    public SelectableObject map;

    /// <summary>
    /// Each entry holds two strings. Index 0 is a decimal value written with a dot, and index 1 is
    /// a label that uses a comma decimal. The "min" and "max" rows set the colour span and lie
    /// beyond 0..1. For example, India's 1.00 sits at (1.00 + 0.0588) / 1.1764 = 0.90 of the span,
    /// the same fraction that its 18% label is of the 20% label on "max". Any key added here gets
    /// coloured too, because the step code walks every key.
    /// </summary>
    private static readonly Dictionary<string, List<string>> percentualAgri = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.53",
                "10% "
            }
        },
        {
            "Australia", new List<string>
            {
                "0.10",
                "2% "
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.30",
                "6% "
            }
        },
        {
            "Canada", new List<string>
            {
                "0.07",
                "2% "
            }
        },
        {
            "China", new List<string>
            {
                "0.58",
                "11% "
            }
        },
        {
            "France", new List<string>
            {
                "0.07",
                "2% "
            }
        },
        {
            "Germany", new List<string>
            {
                "0.01",
                "1% "
            }
        },
        {
            "India", new List<string>
            {
                "1.00",
                "18% "
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.81",
                "14% "
            }
        },
        {
            "Italy", new List<string>
            {
                "0.07",
                "2% "
            }
        },
        {
            "Japan", new List<string>
            {
                "0.02",
                "1% "
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.11",
                "3% "
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.17",
                "4% "
            }
        },
        {
            "Russia", new List<string>
            {
                "0.21",
                "4% "
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.09",
                "2% "
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.14",
                "3% "
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.46",
                "9% "
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.00",
                "1% "
            }
        },
        {
            "USA", new List<string>
            {
                "0.03",
                "1% "
            }
        },
        {
            "min", new List<string>
            {
                "-0.0588",
                "0% "
            }
        },
        {
            "max", new List<string>
            {
                "1.1176",
                "20% "
            }
        }
    };

    /// <summary>
    /// Same layout as the table above. The span runs from -0.4 to 1.6, a width of 2.0. Saudi
    /// Arabia's 1.00 sits at 1.4 / 2.0 = 0.70 and Australia's 0.00 at 0.4 / 2.0 = 0.20, which match
    /// their 70% and 20% labels measured against 0% and 100%.
    /// </summary>
    private static readonly Dictionary<string, List<string>> percentualIndustria = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.24",
                "32% "
            }
        },
        {
            "Australia", new List<string>
            {
                "0.00",
                "20% "
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.16",
                "28% "
            }
        },
        {
            "Canada", new List<string>
            {
                "0.24",
                "32% "
            }
        },
        {
            "China", new List<string>
            {
                "0.55",
                "47% "
            }
        },
        {
            "France", new List<string>
            {
                "0.01",
                "20% "
            }
        },
        {
            "Germany", new List<string>
            {
                "0.19",
                "30% "
            }
        },
        {
            "India", new List<string>
            {
                "0.17",
                "28% "
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.56",
                "48% "
            }
        },
        {
            "Italy", new List<string>
            {
                "0.14",
                "27% "
            }
        },
        {
            "Japan", new List<string>
            {
                "0.15",
                "27% "
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.33",
                "36% "
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.33",
                "37% "
            }
        },
        {
            "Russia", new List<string>
            {
                "0.32",
                "36% "
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "1.00",
                "70% "
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.26",
                "33% "
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.15",
                "28% "
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.06",
                "23% "
            }
        },
        {
            "USA", new List<string>
            {
                "0.02",
                "21% "
            }
        },
        {
            "min", new List<string>
            {
                "-0.4",
                "0% "
            }
        },
        {
            "max", new List<string>
            {
                "1.6",
                "100% "
            }
        }
    };

    /// <summary>
    /// The span runs from -0.5294 to 1.4314, a width of 1.9608, so the USA's 1.00 lands at 1.5294 /
    /// 1.9608 ≈ 0.78, matching its 78% label. Only index 0 and the two bounds reach the colouring.
    /// A changed label therefore needs its value, and possibly the bounds, changed with it.
    /// </summary>
    private static readonly Dictionary<string, List<string>> percentualServico = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.61",
                "58% "
            }
        },
        {
            "Australia", new List<string>
            {
                "1.00",
                "78% "
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.77",
                "66% "
            }
        },
        {
            "Canada", new List<string>
            {
                "0.77",
                "66% "
            }
        },
        {
            "China", new List<string>
            {
                "0.29",
                "42% "
            }
        },
        {
            "France", new List<string>
            {
                "1.00",
                "77% "
            }
        },
        {
            "Germany", new List<string>
            {
                "0.83",
                "69% "
            }
        },
        {
            "India", new List<string>
            {
                "0.53",
                "54% "
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.20",
                "37% "
            }
        },
        {
            "Italy", new List<string>
            {
                "0.87",
                "71% "
            }
        },
        {
            "Japan", new List<string>
            {
                "0.88",
                "71% "
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.67",
                "61% "
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.64",
                "60% "
            }
        },
        {
            "Russia", new List<string>
            {
                "0.64",
                "59% "
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.00",
                "27% "
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.73",
                "64% "
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.72",
                "64% "
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.98",
                "76% "
            }
        },
        {
            "USA", new List<string>
            {
                "1.00",
                "78% "
            }
        },
        {
            "min", new List<string>
            {
                "-0.5294",
                "0% "
            }
        },
        {
            "max", new List<string>
            {
                "1.4314",
                "100% "
            }
        }
    };

    /// <summary>
    /// Labels here end in "do total". The span runs from -0.5036 to 1.1246, a width of 1.6282.
    /// Argentina's 1.00 lands at 1.5036 / 1.6282 ≈ 0.92 and India's 0.00 at 0.5036 / 1.6282 ≈ 0.31,
    /// close to their 92,35% and 30,93% labels.
    /// </summary>
    private static readonly Dictionary<string, List<string>> populacaoUrbana = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "1.00",
                "92,35% do total"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.95",
                "89,05% do total"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.87",
                "84,34% do total"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.81",
                "80,55% do total"
            }
        },
        {
            "China", new List<string>
            {
                "0.30",
                "49,23% do total"
            }
        },
        {
            "France", new List<string>
            {
                "0.88",
                "85,23% do total"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.70",
                "73,82% do total"
            }
        },
        {
            "India", new List<string>
            {
                "0.00",
                "30,93% do total"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.31",
                "49,92% do total"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.61",
                "68,22% do total"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.97",
                "90,54% do total"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.85",
                "82,93% do total"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.76",
                "77,83% do total"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.70",
                "73,65% do total"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.83",
                "82,08% do total"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.50",
                "61,55% do total"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.64",
                "70,49% do total"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.79",
                "79,51% do total"
            }
        },
        {
            "USA", new List<string>
            {
                "0.83",
                "82,14% do total"
            }
        },
        {
            "min", new List<string>
            {
                "-0.5036",
                "0% do total"
            }
        },
        {
            "max", new List<string>
            {
                "1.1246",
                "100% do total"
            }
        }
    };

    /// <summary>
    /// Labels use a dot for thousands and a comma for decimals, the reverse of the index 0 values.
    /// China's 1.00 sits at 1.034 / 1.1453 ≈ 0.90 of the span, the same fraction that 2.257,10 is
    /// of the 2.500,00 label on "max". The USA's 0.96 lands just below it.
    /// </summary>
    private static readonly Dictionary<string, List<string>> consumoEnergia = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.00",
                "74,25 Mt de petróleo equivalente"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.03",
                "131,07Mt de petróleo equivalente"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.08",
                "240,16Mt de petróleo equivalente"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.08",
                "254,12Mt de petróleo equivalente"
            }
        },
        {
            "China", new List<string>
            {
                "1.00",
                "2.257,10Mt de petróleo equivalente"
            }
        },
        {
            "France", new List<string>
            {
                "0.08",
                "256,22Mt de petróleo equivalente"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.11",
                "318,53Mt de petróleo equivalente"
            }
        },
        {
            "India", new List<string>
            {
                "0.28",
                "675,83Mt de petróleo equivalente"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.06",
                "202,00Mt de petróleo equivalente"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.04",
                "164,63Mt de petróleo equivalente"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.18",
                "471,99Mt de petróleo equivalente"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.07",
                "229,18Mt de petróleo equivalente"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.05",
                "174,64Mt de petróleo equivalente"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.26",
                "646,91Mt de petróleo equivalente"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.04",
                "157,85Mt de petróleo equivalente"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.03",
                "144,04Mt de petróleo equivalente"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.01",
                "97,66Mt de petróleo equivalente"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.06",
                "196,76Mt de petróleo equivalente"
            }
        },
        {
            "USA", new List<string>
            {
                "0.96",
                "2.162,92Mt de petróleo equivalente"
            }
        },
        {
            "min", new List<string>
            {
                "-0.0340",
                "0,00Mt de petróleo equivalente"
            }
        },
        {
            "max", new List<string>
            {
                "1.1113",
                "2.500,00Mt de petróleo equivalente"
            }
        }
    };

    /// <summary>
    /// Canada's 1.00 sits at 1.0802 / 1.4338 ≈ 0.75 of the span, as 7.534,01 is of the 10.000,00
    /// label on "max". In this table the largest country value stays well short of the top of the
    /// span.
    /// </summary>
    private static readonly Dictionary<string, List<string>> consumoEnergiaPerCapita = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.19",
                "1.853,33 kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.78",
                "5.970,87kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.10",
                "1.242,77kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Canada", new List<string>
            {
                "1.00",
                "7.534,01kg de petróleo equivalente/pessoa"
            }
        },
        {
            "China", new List<string>
            {
                "0.16",
                "1.695,31kg de petróleo equivalente/pessoa"
            }
        },
        {
            "France", new List<string>
            {
                "0.49",
                "3.958,84kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.48",
                "3.889,13kg de petróleo equivalente/pessoa"
            }
        },
        {
            "India", new List<string>
            {
                "0.00",
                "559,58kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.04",
                "850,83kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.31",
                "2.735,05kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.45",
                "3.700,22kg de petróleo equivalente/pessoa"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.59",
                "4.659,79kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.14",
                "1.558,82kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.57",
                "4.558,63kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.76",
                "5.888,10kg de petróleo equivalente/pessoa"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.34",
                "2.920,54kg de petróleo equivalente/pessoa"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.11",
                "1.359,30kg de petróleo equivalente/pessoa"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.38",
                "3.183,29kg de petróleo equivalente/pessoa"
            }
        },
        {
            "USA", new List<string>
            {
                "0.93",
                "7.050,57kg de petróleo equivalente/pessoa"
            }
        },
        {
            "min", new List<string>
            {
                "-0.0802",
                "0,00kg de petróleo equivalente/pessoa"
            }
        },
        {
            "max", new List<string>
            {
                "1.3536",
                "10.000,00kg de petróleo equivalente/pessoa"
            }
        }
    };

    /// <summary>
    /// Here min is 0.00, so the span runs from 0 to 1.193. Brazil's 1.00 sits at 1 / 1.193 ≈ 0.84,
    /// matching its 83,82% label against 100%. Saudi Arabia's 0.00 lands exactly on the bottom
    /// bound.
    /// </summary>
    private static readonly Dictionary<string, List<string>> prodEnergiaHidro = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.33",
                "27,76% do total"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.06",
                "4,69% do total"
            }
        },
        {
            "Brazil", new List<string>
            {
                "1.00",
                "83,82% do total"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.72",
                "60,33% do total"
            }
        },
        {
            "China", new List<string>
            {
                "0.20",
                "16,66% do total"
            }
        },
        {
            "France", new List<string>
            {
                "0.13",
                "10,63% do total"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.04",
                "3,18% do total"
            }
        },
        {
            "India", new List<string>
            {
                "0.14",
                "11,89% do total"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.09",
                "7,32% do total"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.20",
                "17,04% do total"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.09",
                "7,22% do total"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.01",
                "0,62% do total"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.12",
                "10,23% do total"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.21",
                "17,59% do total"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.01",
                "0,59% do total"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.22",
                "18,46% do total"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.02",
                "1,41% do total"
            }
        },
        {
            "USA", new List<string>
            {
                "0.08",
                "6,62% do total"
            }
        },
        {
            "min", new List<string>
            {
                "0.00",
                "0% do total"
            }
        },
        {
            "max", new List<string>
            {
                "1.193",
                "100% do total"
            }
        }
    };

    /// <summary>
    /// The min row is written "0", which parses to the same number as 0.00. France's 1.00 sits at 1
    /// / 1.3116 ≈ 0.76, in line with its 76,24% label. The five rows at 0.00 all land on the bottom
    /// bound and get one colour.
    /// </summary>
    private static readonly Dictionary<string, List<string>> prodEnergiaNuclear = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.09",
                "6,70% do total"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.04",
                "2,78% do total"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.20",
                "14,99% do total"
            }
        },
        {
            "China", new List<string>
            {
                "0.02",
                "1,90% do total"
            }
        },
        {
            "France", new List<string>
            {
                "1.00",
                "76,24% do total"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.30",
                "23,01% do total"
            }
        },
        {
            "India", new List<string>
            {
                "0.03",
                "2,07% do total"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.35",
                "26,87% do total"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.43",
                "32,72% do total"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.05",
                "4,02% do total"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.22",
                "16,52% do total"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.07",
                "5,19% do total"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.24",
                "18,58% do total"
            }
        },
        {
            "USA", new List<string>
            {
                "0.26",
                "19,93% do total"
            }
        },
        {
            "min", new List<string>
            {
                "0",
                "0% do total"
            }
        },
        {
            "max", new List<string>
            {
                "1.3116",
                "100% do total"
            }
        }
    };

    /// <summary>
    /// The span runs from -0.0809 to 1.00. Saudi Arabia's 1.00 sits exactly on the top bound, and
    /// Brazil's 0.00 sits at 0.0809 / 1.0809 ≈ 0.07.
    /// </summary>
    private static readonly Dictionary<string, List<string>> prodEnergiaGas = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.61",
                "64,13% do total"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.92",
                "92,69% do total"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.00",
                "8,09% do total"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.16",
                "22,79% do total"
            }
        },
        {
            "China", new List<string>
            {
                "0.79",
                "80,64% do total"
            }
        },
        {
            "France", new List<string>
            {
                "0.03",
                "10,40% do total"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.55",
                "58,94% do total"
            }
        },
        {
            "India", new List<string>
            {
                "0.82",
                "83,82% do total"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.86",
                "86,70% do total"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.73",
                "75,13% do total"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.58",
                "61,45% do total"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.63",
                "66,19% do total"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.80",
                "81,89% do total"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.62",
                "65,52% do total"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "1.00",
                "100,00% do total"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.94",
                "94,10% do total"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.79",
                "80,38% do total"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.72",
                "74,16% do total"
            }
        },
        {
            "USA", new List<string>
            {
                "0.67",
                "69,45% do total"
            }
        },
        {
            "min", new List<string>
            {
                "-0.0809",
                "0% do total"
            }
        },
        {
            "max", new List<string>
            {
                "1.00",
                "100% do total"
            }
        }
    };

    /// <summary>
    /// The "max" row is labelled 20%, not 100%. Germany's 1.00 sits at 1 / 1.5564 ≈ 0.64, as 12,85%
    /// is of 20%. Russia and Saudi Arabia both carry 0.00 even though their labels differ, so they
    /// receive the same colour.
    /// </summary>
    private static readonly Dictionary<string, List<string>> prodEnergiaRenov = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.11",
                "1,41% do total"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.20",
                "2,62% do total"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.41",
                "5,22% do total"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.15",
                "1,88% do total"
            }
        },
        {
            "China", new List<string>
            {
                "0.06",
                "0,80% do total"
            }
        },
        {
            "France", new List<string>
            {
                "0.18",
                "2,36% do total"
            }
        },
        {
            "Germany", new List<string>
            {
                "1.00",
                "12,85% do total"
            }
        },
        {
            "India", new List<string>
            {
                "0.17",
                "2,22% do total"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.47",
                "5,98% do total"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.55",
                "7,00% do total"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.19",
                "2,50% do total"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.03",
                "0,41% do total"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.30",
                "3,86% do total"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.00",
                "0,05% do total"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.00",
                "0,00% do total"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.01",
                "0,13% do total"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.09",
                "1,12% do total"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.42",
                "5,37% do total"
            }
        },
        {
            "USA", new List<string>
            {
                "0.29",
                "3,68% do total"
            }
        },
        {
            "min", new List<string>
            {
                "0.0",
                "0% do total"
            }
        },
        {
            "max", new List<string>
            {
                "1.5564",
                "20% do total"
            }
        }
    };

    /// <summary>
    /// China's 1.00 sits at 1.0278 / 1.2106 ≈ 0.85 of the span, as 6.791,80 is of the 8.000,00
    /// label. The USA's 0.82 sits at 0.8478 / 1.2106 ≈ 0.70, close to 5.581,54 / 8.000.
    /// </summary>
    private static readonly Dictionary<string, List<string>> emissaoCO2 = new Dictionary<string, List<string>>
    {
        {
            "Argentina", new List<string>
            {
                "0.00",
                "183,73 Mt de emissão de CO2"
            }
        },
        {
            "Australia", new List<string>
            {
                "0.03",
                "380,81 Mt de emissão de CO2"
            }
        },
        {
            "Brazil", new List<string>
            {
                "0.03",
                "368,37 Mt de emissão de CO2"
            }
        },
        {
            "Canada", new List<string>
            {
                "0.05",
                "544,17 Mt de emissão de CO2"
            }
        },
        {
            "China", new List<string>
            {
                "1.00",
                "6.791,80 Mt de emissão de CO2"
            }
        },
        {
            "France", new List<string>
            {
                "0.03",
                "374,28 Mt de emissão de CO2"
            }
        },
        {
            "Germany", new List<string>
            {
                "0.09",
                "787,24 Mt de emissão de CO2"
            }
        },
        {
            "India", new List<string>
            {
                "0.22",
                "1.612,38 Mt de emissão de CO2"
            }
        },
        {
            "Indonesia", new List<string>
            {
                "0.03",
                "368,62 Mt de emissão de CO2"
            }
        },
        {
            "Italy", new List<string>
            {
                "0.04",
                "459,38 Mt de emissão de CO2"
            }
        },
        {
            "Japan", new List<string>
            {
                "0.16",
                "1.251,19 Mt de emissão de CO2"
            }
        },
        {
            "South Korea", new List<string>
            {
                "0.05",
                "498,21 Mt de emissão de CO2"
            }
        },
        {
            "Mexico", new List<string>
            {
                "0.04",
                "449,86 Mt de emissão de CO2"
            }
        },
        {
            "Russia", new List<string>
            {
                "0.22",
                "1.667,58 Mt de emissão de CO2"
            }
        },
        {
            "Saudi Arabia", new List<string>
            {
                "0.03",
                "397,12 Mt de emissão de CO2"
            }
        },
        {
            "South Africa", new List<string>
            {
                "0.04",
                "433,36 Mt de emissão de CO2"
            }
        },
        {
            "Turkey", new List<string>
            {
                "0.02",
                "284,66 Mt de emissão de CO2"
            }
        },
        {
            "United Kingdom", new List<string>
            {
                "0.05",
                "529,62 Mt de emissão de CO2"
            }
        },
        {
            "USA", new List<string>
            {
                "0.82",
                "5.581,54 Mt de emissão de CO2"
            }
        },
        {
            "min", new List<string>
            {
                "-0.0278",
                "0,00 Mt de emissão de CO2"
            }
        },
        {
            "max", new List<string>
            {
                "1.1828",
                "8.000,00 Mt de emissão de CO2"
            }
        }
    };


    /// <summary>
    /// The base set-up runs before the map is selected, so this selection is the last change made
    /// at start.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        selectManager.Select(map);
    }

    /// <summary>
    /// Works as a reset followed by at most one branch. The reset turns every overlay off, runs
    /// PutColorOnMap and selects the map. The branch is picked by lesson and part and may add
    /// overlays, a camera change or a data map. Pairs with no branch, such as lesson 2 part 1 or
    /// lesson 5 part 0, end after the reset. Lesson 3 ignores part and step.
    /// </summary>
    public override void StepWasSelected(int lesson, int part, int step)
    {
        // Logs the three indices to the Unity console through MonoBehaviour.print, which helps
        // match a step to its branch.
        print("lesson " + lesson + " part " + part + " step " + step);
        // Clearing every overlay first means only those the branch turns on stay visible. Without
        // this, overlays from the previous step would remain.
        foreach (GameObject overlay in overlays)
        {
            overlay.SetActive(false);
        }

        // Runs on every step, so a data-map step starts from the state PutColorOnMap leaves. It
        // then covers that state with grey and the table colours.
        PutColorOnMap();
        selectManager.Select(map);
        // Lesson 0 uses the same branch for every part, so part is not checked here.
        if (lesson == 0)
        {
            // Lesson 0 and lesson 1 part 0 call TakeColorFromMap right after PutColorOnMap. Each
            // branch's data-map step later paints over the map with SetWholeMapToColor anyway.
            TakeColorFromMap();
            // Step 0 clears the selection made just above and resets the camera. The distance
            // limits become 0.2 to 1, and UpdateDistanceDelta gets 0.8 minus the current distance,
            // which is the gap to 0.8. From a distance of 0.5, for example, the delta is 0.3.
            if (step == 0)
            {
                selectManager.Select(null);
                cameraHover.minDist = 0.2f;
                cameraHover.maxDist = 1f;
                cameraHover.UpdateDistanceDelta(-cameraHover.distance + 0.8f);
            }

            // Steps 3 and 4 show overlays 4 and 6, and steps 0 to 2 show overlays 3 and 5. Step 0
            // therefore gets both the camera reset above and overlays 3 and 5.
            if (step == 3 || step == 4)
            {
                overlays[4].SetActive(true);
                overlays[6].SetActive(true);
            }
            else if (step == 0 || step == 1 || step == 2)
            {
                overlays[3].SetActive(true);
                overlays[5].SetActive(true);
            }
            else
            {
                // Any other step, whether 5 or higher or negative, paints the agriculture map with
                // overlay 8. The 0.7 grey goes on first and the table keys are coloured over it.
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                // The keys include "min" and "max", so SetCountryColor is also called with those
                // two names, each coloured at its own bound.
                foreach (string pais in percentualAgri.Keys)
                {
                    // The invariant culture makes the dot the decimal separator whatever the
                    // device culture. Under a culture with a comma decimal, such as Portuguese,
                    // plain float.Parse could read "0.53" as another number or fail. A malformed
                    // string throws FormatException.
                    float value = float.Parse(percentualAgri[pais][0], CultureInfo.InvariantCulture);
                    // Both bounds come out the same for every country in the loop. A table without
                    // a "min" or "max" key throws KeyNotFoundException at this point.
                    float min = float.Parse(percentualAgri["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(percentualAgri["max"][0], CultureInfo.InvariantCulture);
                    // GetColorForValue gets the value together with the table's bounds. With min
                    // -0.0588 and max 1.1176, India's 1.00 sits 90% along the span and Germany's
                    // 0.01 at (0.01 + 0.0588) / 1.1764 ≈ 6%.
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[8].SetActive(true);
            }
        }
        else if (lesson == 1 && part == 0)
        {
            // Starts like lesson 0: TakeColorFromMap runs, and step 0 clears the selection and
            // resets the camera to limits of 0.2 to 1, aiming at 0.8.
            TakeColorFromMap();
            if (step == 0)
            {
                selectManager.Select(null);
                cameraHover.minDist = 0.2f;
                cameraHover.maxDist = 1f;
                cameraHover.UpdateDistanceDelta(-cameraHover.distance + 0.8f);
            }

            // Every step except 6 shows overlays 2 and 7, step 0 included. Only step 6 swaps them
            // for the industry map and overlay 9.
            if (step != 6)
            {
                overlays[2].SetActive(true);
                overlays[7].SetActive(true);
            }
            else
            {
                // Uses the same grey-then-colour pass with the industry table. Its span of -0.4 to
                // 1.6 puts China's 0.55 at 0.95 / 2.0 ≈ 0.48, near its 47% label.
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in percentualIndustria.Keys)
                {
                    float value = float.Parse(percentualIndustria[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(percentualIndustria["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(percentualIndustria["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[9].SetActive(true);
            }
        }
        else if (lesson == 1 && part == 1)
        {
            // This part does not call TakeColorFromMap. Only step 1 paints the services map with
            // overlay 10; every other step keeps just the reset.
            if (step == 1)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in percentualServico.Keys)
                {
                    float value = float.Parse(percentualServico[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(percentualServico["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(percentualServico["max"][0], CultureInfo.InvariantCulture);
                    // Brazil's 0.77 lands at 1.2994 / 1.9608 ≈ 0.66 of the span, matching its 66%
                    // label.
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[10].SetActive(true);
            }
        }
        else if (lesson == 2 && part == 0)
        {
            // Only step 5 of lesson 2 part 0 shows anything beyond the reset: the urban-population
            // map with overlay 11.
            if (step == 5)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in populacaoUrbana.Keys)
                {
                    float value = float.Parse(populacaoUrbana[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(populacaoUrbana["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(populacaoUrbana["max"][0], CultureInfo.InvariantCulture);
                    // China's 0.30 lands at 0.8036 / 1.6282 ≈ 0.49 of the span, near its 49,23%
                    // label.
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[11].SetActive(true);
            }
        }
        else if (lesson == 3)
        {
            // Lesson 3 shows overlays 19 and 20 for every part and step and paints no data map.
            // These are the highest indexes used, so overlays must hold at least 21 entries.
            overlays[19].SetActive(true);
            overlays[20].SetActive(true);
        }
        else if (lesson == 4 && part == 0)
        {
            // In lesson 4 part 0, step 2 paints the total-consumption map and step 3 the
            // per-person map. The two conditions cannot both match, so each step paints at most
            // one map.
            if (step == 2)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in consumoEnergia.Keys)
                {
                    float value = float.Parse(consumoEnergia[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(consumoEnergia["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(consumoEnergia["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[12].SetActive(true);
            }

            // On the per-person map, India's 0.00 lands at 0.0802 / 1.4338 ≈ 0.06 of the span, not
            // at its bottom.
            if (step == 3)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in consumoEnergiaPerCapita.Keys)
                {
                    float value = float.Parse(consumoEnergiaPerCapita[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(consumoEnergiaPerCapita["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(consumoEnergiaPerCapita["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[13].SetActive(true);
            }
        }
        else if (lesson == 4 && part == 1)
        {
            // Steps 0 to 3 use the hydro, nuclear, gas and renewable tables, paired in order with
            // overlays 14 to 17. Other steps of this part keep only the reset.
            if (step == 0)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in prodEnergiaHidro.Keys)
                {
                    float value = float.Parse(prodEnergiaHidro[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(prodEnergiaHidro["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(prodEnergiaHidro["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[14].SetActive(true);
            }

            // The rows at 0.00 equal the min bound of 0, so those countries sit exactly at the
            // bottom of the span.
            if (step == 1)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in prodEnergiaNuclear.Keys)
                {
                    float value = float.Parse(prodEnergiaNuclear[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(prodEnergiaNuclear["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(prodEnergiaNuclear["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[15].SetActive(true);
            }

            // This is the only table whose top bound equals a country value, 1.00, so Saudi Arabia
            // sits exactly at the top of its span.
            if (step == 2)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in prodEnergiaGas.Keys)
                {
                    float value = float.Parse(prodEnergiaGas[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(prodEnergiaGas["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(prodEnergiaGas["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[16].SetActive(true);
            }

            // With max at 1.5564, Italy's 0.55 sits at 0.55 / 1.5564 ≈ 0.35, the same fraction
            // that 7,00% is of the 20% label.
            if (step == 3)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in prodEnergiaRenov.Keys)
                {
                    float value = float.Parse(prodEnergiaRenov[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(prodEnergiaRenov["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(prodEnergiaRenov["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                overlays[17].SetActive(true);
            }
        }
        else if (lesson == 5 && part == 1)
        {
            // Step 4 paints the CO2 map with overlay 18. Every other step of lesson 5 part 1 keeps
            // only the reset.
            if (step == 4)
            {
                SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
                foreach (string pais in emissaoCO2.Keys)
                {
                    // Russia and India both have 0.22 and so get the same colour, even though
                    // their labels differ (1.667,58 and 1.612,38). Only index 0 is read.
                    float value = float.Parse(emissaoCO2[pais][0], CultureInfo.InvariantCulture);
                    float min = float.Parse(emissaoCO2["min"][0], CultureInfo.InvariantCulture);
                    float max = float.Parse(emissaoCO2["max"][0], CultureInfo.InvariantCulture);
                    SetCountryColor(pais, GetColorForValue(value, min, max));
                }

                // Overlays 8 to 18 pair one to one with the eleven tables in the order they are
                // declared, from agriculture at 8 to CO2 at 18. A new table needs its own overlay
                // index and its own branch.
                overlays[18].SetActive(true);
            }
        }
    }
}
