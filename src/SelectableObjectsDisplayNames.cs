/*
 * Maps the names of scene objects to readable labels in two languages and hands them out through
 * static lookups. A private static dictionary ties each object name to a list of two strings:
 * English at position 0 and Portuguese at position 1, the same order as the Languages enum.
 * GetDisplayName finds a name in that table and returns the string at the position it is given, or
 * an empty string if the name is absent. GetLanguage returns the shared language slot, which is
 * kept in a static field that starts at 1. Every member is static, so callers need no instance of
 * the component, and the table is built once, before the class is first used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members are static, so the table and the language slot are shared by the whole program, not
/// held per attached component. Nothing here reads or writes instance data, so each GameObject
/// carrying this component sees the same labels and the same language.
/// </summary>
public class SelectableObjectsDisplayNames : MonoBehaviour
{
    /// <summary>
    /// Current language slot, used as a position in each list of displayNames. It starts at 1, the
    /// value of Languages.PORTUGUESE, so GetDisplayName("Spain", GetLanguage()) returns "Espanha".
    /// Being static, one value serves every caller. Each list holds exactly two strings, so only 0
    /// and 1 are valid here; any other value would make GetDisplayName throw for every known name.
    /// Within this class the field is only read, by GetLanguage.
    /// </summary>
    private static int languageIndex = 1;

    /// <summary>
    /// The language slots by name, in the order of each entry's list.
    /// </summary>
    public enum Languages
    {
        /// <summary>
        /// Implicit value 0, which selects the first string of each list. For example,
        /// GetDisplayName("USA", (int)Languages.ENGLISH) returns "United States of America".
        /// </summary>
        ENGLISH,
        /// <summary>
        /// Implicit value 1, which selects the second string of each list; it is also the starting
        /// value of languageIndex. A member added after this one would get 2, and no list has a
        /// string at position 2 until every entry gains a third.
        /// </summary>
        PORTUGUESE
    }

    /// <summary>
    /// Lookup table from object name to its pair of labels. Keys use the dictionary's default
    /// ordinal, case-sensitive comparison, so "brazil" does not find "Brazil" and a name must match
    /// character for character. The collection initializer calls Add for each pair, so a repeated
    /// key throws ArgumentException during static initialization. That surfaces as a
    /// TypeInitializationException and makes every member of the class unusable, so check for an
    /// existing key before adding one. Several keys share identical lists, such as "MapaPolitico"
    /// and "Geo", so more than one object name can show the same label.
    /// </summary>
    private static readonly Dictionary<string, List<string>> displayNames = 
        new Dictionary<string, List<string>>
	{
		//Nomes em inglês
		{"Antarctic", new List<string>{"Antarctic", "Antártica"}},
		{"Afeghanistan", new List<string>{"Afghanistan", "Afeganistão"}},
		{"Albany", new List<string>{"Albania", "Albania"}},
		{"Cote Divoire", new List<string>{"Cote d'Ivoire", "Costa do Marfim"}},
		{"Bosnia Herzegovina", new List<string>{"Bosnia Herzegovina", "Bosnia Herzegovina"}},
		{"Antartic", new List<string>{"Antarctic", "Antártica"}},
		{"Democratic Republic of the Congo", new List<string>{"Congo Democratic Republic", "República Democrática do Congo"}},
		{"Brunei", new List<string>{"Brunei Darussalam", "Brunei Darussalam"}},
		{"North Korea", new List<string>{"North Korea", "Coréia do Norte"}},
		{"South Korea", new List<string>{"South Korea", "Coréia do Sul"}},
		{"Central African", new List<string>{"Central African Republic", "República Centro-Africana"}},
		{"South Africa", new List<string>{"South Africa", "África do Sul"}},
		{"USA", new List<string>{"United States of America", "Estados Unidos da América"}},
		{"Germany", new List<string>{"Germany", "Alemanha"}},
		{"Angola", new List<string>{"Angola", "Angola"}},
		{"Saudi Arabia", new List<string>{"Saudi Arabia", "Arábia Saudita"}},
		{"Algeria", new List<string>{"Algeria", "Argélia"}},
		{"Argentina", new List<string>{"Argentina", "Argentina"}},
		{"Armenia", new List<string>{"Armenia", "Arménia"}},
		{"Gaza Strip", new List<string>{"Gaza Strip", "Faixa de Gaza"}},
		{"Etiopia", new List<string>{"Ethiopia", "Etiopia"}},
		{"Falkland Islands", new List<string>{"Falkland Islands", "Ilhas Malvinas"}},
		{"Australia", new List<string>{"Australia", "Austrália"}},
		{"Austria", new List<string>{"Austria", "Áustria"}},
		{"Azerbaijan", new List<string>{"Azerbaijan", "Azerbaijão"}},
		{"Bangladesh", new List<string>{"Bangladesh", "Bangladeche"}},
		{"Belgium", new List<string>{"Belgium", "Bélgica"}},
		{"Belize", new List<string>{"Belize", "Belize"}},
		{"Benin", new List<string>{"Benin", "Benim"}},
		{"Belarus", new List<string>{"Belarus", "Bielorrússia"}},
		{"Bolivia", new List<string>{"Bolivia", "Bolívia"}},
		{"Botswana", new List<string>{"Botswana", "Botsuana"}},
		{"Brazil", new List<string>{"Brazil", "Brasil"}},
		{"Bulgaria", new List<string>{"Bulgaria", "Bulgária"}},
		{"Burundi", new List<string>{"Burundi", "Burundi"}},
		{"Bhutan", new List<string>{"Bhutan", "Butão"}},
		{"Bur", new List<string>{"Burkina Faso", "Burkina Faso"}},
		{"Cameroon", new List<string>{"Cameroon", "Camarões"}},
		{"Cambodia", new List<string>{"Cambodia", "Camboja"}},
		{"Canada", new List<string>{"Canada", "Canadá"}},
		{"Kazakhstan", new List<string>{"Kazakhstan", "Cazaquistão"}},
		{"Chad", new List<string>{"Chad", "Chade"}},
		{"Chile", new List<string>{"Chile", "Chile"}},
		{"China", new List<string>{"China", "China"}},
		{"Colombia", new List<string>{"Colombia", "Colômbia"}},
		{"Congo", new List<string>{"Congo", "Congo"}},
		{"Costa Rica", new List<string>{"Costa Rica", "Costa Rica"}},
		{"Croatia", new List<string>{"Croatia", "Croácia"}},
		{"Cuba", new List<string>{"Cuba", "Cuba"}},
		{"Denmark", new List<string>{"Denmark", "Dinamarca"}},
		{"Egypt", new List<string>{"Egypt", "Egito"}},
		{"United Arab Emirates", new List<string>{"United Arab Emirates", "Emirados Árabes Unidos"}},
		{"Ecuador", new List<string>{"Ecuador", "Equador"}},
		{"Eritrea", new List<string>{"Eritrea", "Eritreia"}},
		{"Slovakia", new List<string>{"Slovakia", "Eslováquia"}},
		{"Slovenia", new List<string>{"Slovenia", "Eslovénia"}},
		{"Spain", new List<string>{"Spain", "Espanha"}},
		{"Estonia", new List<string>{"Estonia", "Estónia"}},
		{"Philippines", new List<string>{"Philippines", "Filipinas"}},
		{"Finland", new List<string>{"Finland", "Finlândia"}},
		{"France", new List<string>{"France", "França"}},
		{"Gabon", new List<string>{"Gabon", "Gabão"}},
		{"Gambia", new List<string>{"Gambia", "Gâmbia"}},
		{"Ghana", new List<string>{"Ghana", "Gana"}},
		{"Georgia", new List<string>{"Georgia", "Geórgia"}},
		{"Greece", new List<string>{"Greece", "Grécia"}},
		{"Greenland", new List<string>{"Greenland", "Gronelândia"}},
		{"Guatemala", new List<string>{"Guatemala", "Guatemala"}},
		{"Guyana", new List<string>{"Guyana", "Guiana"}},
		{"French Guiana", new List<string>{"French Guiana", "Guiana Francesa"}},
		{"Guinea", new List<string>{"Guinea", "Guiné"}},
		{"Equatorial Guinea", new List<string>{"Equatorial Guinea", "Guiné Equatorial"}},
		{"Haiti", new List<string>{"Haiti", "Haiti"}},
		{"Honduras", new List<string>{"Honduras", "Honduras"}},
		{"Hungary", new List<string>{"Hungary", "Hungria"}},
		{"Yemen", new List<string>{"Yemen", "Iémen"}},
		{"India", new List<string>{"India", "Índia"}},
		{"Indonesia", new List<string>{"Indonesia", "Indonésia"}},
		{"Iran", new List<string>{"Iran", "Irã"}},
		{"Iraq", new List<string>{"Iraq", "Iraque"}},
		{"Ireland", new List<string>{"Ireland", "Irlanda"}},
		{"Iceland", new List<string>{"Iceland", "Islândia"}},
		{"Israel", new List<string>{"Israel", "Israel"}},
		{"Italy", new List<string>{"Italy", "Itália"}},
		{"Jamaica", new List<string>{"Jamaica", "Jamaica"}},
		{"Japan", new List<string>{"Japan", "Japão"}},
		{"Jordan", new List<string>{"Jordan", "Jordânia"}},
		{"Kuwait", new List<string>{"Kuwait", "Koweit"}},
		{"Latvia", new List<string>{"Latvia", "Letónia"}},
		{"Lebanon", new List<string>{"Lebanon", "Líbano"}},
		{"Liberia", new List<string>{"Liberia", "Libéria"}},
		{"Lithuania", new List<string>{"Lithuania", "Lituânia"}},
		{"Macedonia", new List<string>{"Macedonia", "Macedónia"}},
		{"Madagascar", new List<string>{"Madagascar", "Madagáscar"}},
		{"Malawi", new List<string>{"Malawi", "Malavi"}},
		{"Mali", new List<string>{"Mali", "Mali"}},
		{"Mauritania", new List<string>{"Mauritania", "Mauritânia"}},
		{"Mexico", new List<string>{"Mexico", "México"}},
		{"Mozambique", new List<string>{"Mozambique", "Moçambique"}},
		{"Mongolia", new List<string>{"Mongolia", "Mongólia"}},
		{"Montenegro", new List<string>{"Montenegro", "Montenegro"}},
		{"Namibia", new List<string>{"Namibia", "Namíbia"}},
		{"Nepal", new List<string>{"Nepal", "Nepal"}},
		{"Nicaragua", new List<string>{"Nicaragua", "Nicarágua"}},
		{"Niger", new List<string>{"Niger", "Níger"}},
		{"Nigeria", new List<string>{"Nigeria", "Nigéria"}},
		{"Norway", new List<string>{"Norway", "Noruega"}},
		{"New Zealand", new List<string>{"New Zealand", "Nova Zelândia"}},
		{"Oman", new List<string>{"Oman", "Omã"}},
		{"Netherlands", new List<string>{"Netherlands", "Países Baixos"}},
		{"Panama", new List<string>{"Panama", "Panamá"}},
		{"Papua New Guinea", new List<string>{"Papua New Guinea", "Papuásia-Nova Guiné"}},
		{"Pakistan", new List<string>{"Pakistan", "Paquistão"}},
		{"Paraguay", new List<string>{"Paraguay", "Paraguai"}},
		{"Peru", new List<string>{"Peru", "Peru"}},
		{"Poland", new List<string>{"Poland", "Polónia"}},
		{"Portugal", new List<string>{"Portugal", "Portugal"}},
		{"Kenya", new List<string>{"Kenya", "Quénia"}},
		{"Kyrgyzstan", new List<string>{"Kyrgyzstan", "Quirguizistão"}},
		{"United Kingdom", new List<string>{"United Kingdom", "Reino Unido"}},
		{"Romania", new List<string>{"Romania", "Roménia"}},
		{"Rwanda", new List<string>{"Rwanda", "Ruanda"}},
		{"West Bank", new List<string>{"West Bank", "Cisjordânia"}},
		{"Western Sahara", new List<string>{"Western Sahara", "Sahara Occidental"}},
		{"Senegal", new List<string>{"Senegal", "Senegal"}},
		{"Sierra Leone", new List<string>{"Sierra Leone", "Serra Leoa"}},
		{"Serbia", new List<string>{"Serbia", "Sérvia"}},
		{"Singapore", new List<string>{"Singapore", "Singapura"}},
		{"Somalia", new List<string>{"Somalia", "Somália"}},
		{"Sri Lanka", new List<string>{"Sri Lanka", "Sri Lanca"}},
		{"Swaziland", new List<string>{"Swaziland", "Suazilândia"}},
		{"Sudan", new List<string>{"Sudan", "Sudão"}},
		{"Sweden", new List<string>{"Sweden", "Suécia"}},
		{"Switzerland", new List<string>{"Switzerland", "Suíça"}},
		{"Suriname", new List<string>{"Suriname", "Suriname"}},
		{"Thailand", new List<string>{"Thailand", "Tailândia"}},
		{"Myanmar", new List<string>{"Myanmar Burma", "Mianmar"}},
		{"Czech", new List<string>{"Czech Republic", "República Checa"}},
		{"Dominic Republic", new List<string>{"Dominican Republic", "República Dominicana"}},
		{"Russia", new List<string>{"Russia", "Rússia"}},
		{"Djibou", new List<string>{"Djibouti", "Jubuti"}},
		{"Libya", new List<string>{"Libya", "Líbia"}},
		{"Marrocco", new List<string>{"Morrocco", "Marrocos"}},
		{"San Salvador", new List<string>{"El Salvador", "El Salvador"}},
		{"Siryan", new List<string>{"Syria", "Síria"}},
		{"Malasia", new List<string>{"Malasia", "Malásia"}},
		{"Republic Moldova", new List<string>{"Republic Moldova", "Moldávia"}},
		{"East Timor", new List<string>{"East Timor", "Timor-Leste"}},
		{"Tajikistan", new List<string>{"Tajikistan", "Tajiquistão"}},
		{"Tanzania", new List<string>{"Tanzania", "Tanzânia"}},
		{"Togo", new List<string>{"Togo", "Togo"}},
		{"Trinidad and Tobago", new List<string>{"Trinidad and Tobago", "Trinidad e Tobago"}},
		{"Tunisia", new List<string>{"Tunisia", "Tunísia"}},
		{"Solomon Island", new List<string>{"Solomon Island", "Ilhas Salomão"}},
		{"Palau", new List<string>{"Republic of Palau", "República de Palau"}},
		{"Lesoto", new List<string>{"Kingdom of Lesoto", "Reino do Lesoto"}},
		{"Turkmenistan", new List<string>{"Turkmenistan", "Turquemenistão"}},
		{"Turkey", new List<string>{"Turkey", "Turquia"}},
		{"Ukraine", new List<string>{"Ukraine", "Ucrânia"}},
		{"Uganda", new List<string>{"Uganda", "Uganda"}},
		{"Uruguay", new List<string>{"Uruguay", "Uruguai"}},
		{"Uzbekistan", new List<string>{"Uzbekistan", "Usbequistão"}},
		{"Venezuela", new List<string>{"Venezuela", "Venezuela"}},
		{"Lao", new List<string>{"Laos", "Laos"}},
		{"Vietnam", new List<string>{"Vietnam", "Vietnã"}},
		{"Zambia", new List<string>{"Zambia", "Zâmbia"}},
		{"Zimbabwe", new List<string>{"Zimbabwe", "Zimbabué"}},
		{"Guinea Bissau", new List<string>{"Guinea-Bissau", "Guiné-Bissau"}},

		//geo
		{"MapaPolitico", new List<string>{"Political map", "Mapa político"}},
		{"Geo", new List<string>{"Political map", "Mapa político"}},		
		{"CuboGeo", new List<string>{"Earth's cross section", "Corte transversal terrestre"}},
		{"CorrentesConveccao", new List<string>{"Atmospheric convection", "Convecção atmosférica"}},
		{"EscudosCristalinos", new List<string>{"Crystalline shields", "Escudos cristalinos"}},
		{"AreaSedimentar", new List<string>{"Sedimentary area", "Área sedimentar"}},
		{"Dobramento", new List<string>{"Fold", "Dobramento"}},
		{"FossasMaritimas", new List<string>{"Sea \u200B\u200Btrenches", "Fossas marítimas"}},
		{"GloboProjecao", new List<string>{"Globe to map projection", "Projeção de globo para mapa"}},
		{"MercatorProjection", new List<string>{"Mercator projection", "Projeção de mercator"}},
		{"SatelitesGPSAnim", new List<string>{"Orbiting satellites", "Satélites em orbita"}},
		{"SatelitesGPSExplained", new List<string>{"GPS satellites", "Satélites de GPS"}},
		
		// Sistema_Circulatorio		
		{"Sistema_Circulatorio", new List<string>{"Circulatory system", "Sistema Circulatório"}},	
		{"MarcadorBatimento", new List<string>{"Heartbeat display", "Marcador de Batimento"}},
		{"Arterias", new List<string>{"Arteries", "Artérias"}},
		{"Coracao", new List<string>{"Heart", "Coração"}},
		{"ArteriasPeito", new List<string>{"Pectoral arteries", "Artérias peitorais"}},
		{"VeiasPeito", new List<string>{"Pectoral veins", "Veias peitorais"}},
		{"Veias", new List<string>{"Veins", "Veias"}},
			
		// Sistema_Digestorio		
		{"SistemaDigestorio", new List<string>{"Digestive system", "Sistema digestório"}},	
		{"Esofago", new List<string>{"Esophagus", "Esôfago"}},
		{"Figado", new List<string>{"Liver", "Fígado"}},
		{"Estomago", new List<string>{"Stomach", "Estômago"}},
		{"Boca", new List<string>{"Mouth", "Boca"}},
		{"Dentes", new List<string>{"Teeth", "Dentes"}},
		{"Lingua", new List<string>{"Tongue", "Língua"}},
		{"GlandulasSalivares", new List<string>{"Salivary glands", "Glândulas salivares"}},
		{"Faringe", new List<string>{"Pharynx", "Faringe"}},
		{"Pancreas", new List<string>{"Pancreas", "Pâncreas"}},
		{"Vesicula Biliar", new List<string>{"Gall bladder", "Vesícula biliar"}},
		{"Reto", new List<string>{"Rectum", "Reto"}},
		{"IntestinoGrosso", new List<string>{"Large intestine", "Intestino grosso"}},
		{"IntestinoDelgado", new List<string>{"Small intestine", "Intestino delgado"}},
		
		// Sistema_Muscular		
		{"Sistema_Muscular", new List<string>{"Muscular System", "Sistema Muscular"}},	
		{"MusculoPeitoral", new List<string>{"Pectoral", "Músculo Peitoral"}},	
		{"PeitoralDireito", new List<string>{"Right Pectoral", "Peitoral Direito"}},
		{"PeitoralEsquerdo", new List<string>{"Left Pectoral", "Peitoral Esquerdo"}},
		
		// Sistema_Esqueletico		
		{"Sistema_Esqueletico", new List<string>{"Skeletal system", "Sistema esquelético"}},
		{"Clavicle", new List<string>{"Clavicle", "Clavícula"}},
		{"Esternus", new List<string>{"Esternus", "Esterno"}},
		{"Head", new List<string>{"Head", "Cabeça"}},
		{"Cranium", new List<string>{"Cranium", "Crânio"}},
		{"Mandible", new List<string>{"Mandible", "Mandíbula"}},
		{"Ribs", new List<string>{"Ribs", "Costelas"}},
		{"Right arm", new List<string>{"Right arm", "Braço direito"}},
		{"Right Forearm", new List<string>{"Right Forearm", "Antebraço direito"}},
		{"Left Femur", new List<string>{"Left Femur", "Fêmur esquerdo"}},
		{"Right Femur", new List<string>{"Right Femur", "Fêmur direito"}},
		{"Vertebral Column", new List<string>{"Vertebral Column", "Coluna Vertebral"}},
		
		// Sistema_Respiratorio		
		{"Sistema_Respiratorio", new List<string>{"Respiratory System", "Sistema Respiratório"}},	
		{"Bronquios", new List<string>{"Bronchi", "Brônquios"}},
		{"Diafragma", new List<string>{"Diaphragm", "Diafragma"}},	
		{"Epiglote", new List<string>{"Epiglottis", "Epiglote"}},
		{"Traqueia", new List<string>{"Trachea", "Traqueia"}},
		{"Pulmoes", new List<string>{"Lungs", "Pulmões"}},
		{"Bexiga", new List<string>{"Bladder", "Bexiga"}},
		{"GlandulasSupraRenais", new List<string>{"Adrenal Glands", "Glândulas Suprarrenais"}},
		{"GladulasSupraRenais", new List<string>{"Adrenal Glands", "Glândulas Suprarrenais"}},
		{"Ureteres", new List<string>{"Ureters", "Ureteres"}},
		{"Rins", new List<string>{"Kidneys", "Rins"}},
		
		//Sistema_Linfatico 		
		{"Sistema_Linfatico", new List<string>{"Lymphatic System", "Sistema Linfático"}},	
		{"Amigdalas", new List<string>{"Amygdalas", "Amígdalas"}},	
		{"Baco", new List<string>{"Spleen", "Baço"}},
		{"VasosLinfaticos", new List<string>{"Lymphatic Vessels", "Vasos Linfáticos"}},
		{"Timo", new List<string>{"Thymus", "Timo"}},
		{"Linfonodos", new List<string>{"Lymph Nodes", "Linfonodos"}},
		
		// Sistema_Nervoso		
		{"Sistema_Nervoso", new List<string>{"Nervous System", "Sistema Nervoso"}},
		{"Cerebelo", new List<string>{"Cerebellum", "Cerebelo"}},
		{"Cerebro", new List<string>{"Brain", "Cérebro"}},
		{"AmigdalaCerebral", new List<string>{"Cerebellar Tonsil", "Amígdala Cerebelosa"}},	
		{"Nervos", new List<string>{"Nerves", "Nervos"}},	
		{"Medula", new List<string>{"Medulla", "Medula"}},
		
		// Sistema_ReprodutorF 		
		{"Sistema_ReprodutorF", new List<string>{"Female Reproductive System", "Sistema reprodutor feminino"}},
		{"Ovarios", new List<string>{"Ovaries", "Ovários"}},
		{"Trompas", new List<string>{"Tubes", "Trompas"}},	
		{"Utero", new List<string>{"Uterus", "Útero"}},	
		{"Vagina", new List<string>{"Vagina", "Vagina"}},	
		
		// Sistema_ReprodutorM		
		{"Sistema_ReprodutorM", new List<string>{"Male Reproductive System", "Sistema reprodutor masculino"}},
		{"CanaisDeferentes", new List<string>{"Vasa Deferentia", "Canais deferentes"}},	
		{"Penis", new List<string>{"Penis", "Pênis"}},	
		{"Prostata", new List<string>{"Prostate", "Próstata"}},
		{"Testiculos", new List<string>{"Testicles", "Testículos"}},	
		{"VesiculasSeminais", new List<string>{"Seminal Vesicles", "Vesículas seminais"}},
		
		// Tireoide		
		{"Tireoide", new List<string>{"Thyroid", "Tireoide"}},	
		
		// Sistema_Sensorial		
		{"InnerEar", new List<string>{"Inner Ear", "Ouvido Interno"}},	
		{"Estribo", new List<string>{"Stapes", "Estribo"}},
		{"Bigorna", new List<string>{"Incus", "Bigorna"}},
		{"Martelo", new List<string>{"Malleus", "Martelo"}},
		{"Timpano", new List<string>{"Eardrum", "Tímpano"}},	
		{"Nasal", new List<string>{"Nasal Cavity", "Cavidade Nasal"}},	
		{"CuttedEye", new List<string>{"Eye", "Olho"}},	
		
		// Sistema_Tegumentar		
		{"SistemaTegumentarioAlpha", new List<string>{"Schematic of the sensory system", "Esquemático do sistema sensorial"}},	
		{"SistemaTegumentario", new List<string>{"Body", "Corpo completo"}},
		{"DetailPele", new List<string>{"Detail Skin", "Detalhe da pele"}},
		{"Annotation", new List<string>{"Annotation", "Anotação"}},
		
		//Biologia_Bacteriana		
		{"bacteria", new List<string>{"Bacteria", "Bactéria"}},	
		{"CamadaExterna", new List<string>{"External layer", "Camada externa"}},	
		{"camadaInterna", new List<string>{"Internal layer", "Camada interna"}},		
		{"DNA", new List<string>{"DNA", "DNA"}},	
		{"Flagelo", new List<string>{"Flagellum", "Flagelo"}},
		{"RibossomosBacteria", new List<string>{"Ribosomes", "Ribossomos"}},
		
		//Biologia_celula_animal		
		{"CelulaAnimalDigestao", new List<string>{"Animal Cell", "Célula animal"}},
		{"LisossomosAnimal", new List<string>{"Lysosomes", "Lisossomos"}},
		{"MitocondriaAnimal", new List<string>{"Mitochondria", "Mitocôndria"}},
		{"NucleoloAnimal", new List<string>{"Nucleolus", "Nucléolo"}},
		{"ComplexodeGolgeAnimal", new List<string>{"Golgi Complex", "Complexo de Golgi"}},
		{"Centriolo", new List<string>{"Centriole", "Centríolo"}},
		{"MembranaAnimal", new List<string>{"Membrane", "Membrana"}},
		{"RibossomosAnimal", new List<string>{"Ribossomes", "Ribossomos"}},
		{"ReticuloEndoplasmaticoAnimal", new List<string>{"Endoplasmic Reticulum", "Retículo Endoplasmático"}},
		{"NucleoAnimal", new List<string>{"Nucleus", "Núcleo"}},
		
		//Biologia_celula_vegetal		
		{"CelulaVegetal", new List<string>{"Plant cell", "Célula vegetal"}},
		{"Biologia_celula_vegetal_Cloroplasto", new List<string>{"Chloroplast", "Cloroplasto"}},
		
		{"4Biologia_celula_vegetal_Citoplasma", new List<string>{"Cytoplasm", "Citoplasma"}},	
		
		{"1Biologia_celula_vegetal_MembranaInterno", new List<string>{"Inner Membrane", "Membrana Interna"}},
		{"Biologia_celula_vegetal_Complexo_Golgiense", new List<string>{"Golgi complex", "Complexo de Golgi"}},
		{"Biologia_celula_vegetal_Lamela", new List<string>{"Lamella", "Lamela média"}},
		{"Biologia_celula_vegetal_Mitocondria", new List<string>{"Mitochondria", "Mitocôndria"}},
		{"Biologia_celula_vegetal_Nucleo", new List<string>{"Nucleus", "Núcleo"}},
		{"Biologia_celula_vegetal_Nucleolo", new List<string>{"Nucleolus", "Nucléolo"}},
		{"Biologia_celula_vegetal_Cromatina", new List<string>{"Chromatin", "Cromatina"}},
		{"Biologia_celula_vegetal_Carioteca", new List<string>{"Nuclear Membrane", "Carioteca"}},
		{"Biologia_celula_vegetal_Peroxisomo", new List<string>{"Peroxisomes", "Peroxisomos"}},
		{"Biologia_celula_vegetal_Plasmodesmos", new List<string>{"Plasmodesmus", "Plasmodesmos"}},
		{"Biologia_celula_vegetal_Reticulo_Endoplasmatico", new List<string>{"Endoplasmic Reticulum", "Retículo endoplasmático"}},
		{"Biologia_celula_vegetal_Ribosomo", new List<string>{"Ribosomes", "Ribossomos"}},
		{"Biologia_celula_vegetal_Vacuolo", new List<string>{"Vacuole", "Vacúolo"}},
		
		// Biologia_CelulaAnimal_Meiose		
		{"Biologia_CelulaAnimal_Meiose", new List<string>{"Meiosis", "Meiose"}},	
		{"Biologia_CelulaAnimal_Meiose_Centriolo", new List<string>{"Centriole", "Centríolos"}},
		
		// Biologia_CelulaAnimal_Mitose		
		{"Biologia_CelulaAnimal_Mitose", new List<string>{"Mitosis", "Mitose"}},	
		
		// Biologia_Cromossomo		
		{"Cromossomo", new List<string>{"Chromosome", "Cromossomo"}},	
		{"Cromatina", new List<string>{"Chromatin", "Cromatina"}},	
		{"Centromero", new List<string>{"Centromere", "Centrômero"}},
		
		//Biologia_DNA		
		{"AutoDuplicacao", new List<string>{"DNA Duplication", "Duplicação de DNA"}},	
		{"DNA_Bases", new List<string>{"Nitrogenous bases models", "Modelos de Bases nitrogenadas"}},
		{"DNA_Espiralizado", new List<string>{"DNA models", "Modelos de DNA Espiralizados"}},
		
		//Biologia_Filme_3D		
		{"Cena1_001", new List<string>{"RNA synthesis", "Síntese de RNA"}},
		{"Cena3_002", new List<string>{"Protein synthesis", "Síntese de proteínas"}},
		{"tRNA", new List<string>{"tRNA", "RNA transportador"}},
		
		// Centrifugacao		
		{"Centrifugacao", new List<string>{"Centrifugation", "Centrifugação"}},	
		
		// Decantacao		
		{"Decantacao", new List<string>{"Decantation", "Decantação"}},	
		
		// DestilacaoFracionada		
		{"DestilacaoFracionada", new List<string>{"Fractional Distillation", "Destilação fracionada"}},
		
		//DestilacaoSimples		
		{"DestilacaoSimples", new List<string>{"Simple Distillation", "Destilação simples"}},	
		
		// Evaporacao		
		{"Evaporacao", new List<string>{"Evaporation", "Evaporação"}},	
		
		// FiltracaoSimples		
		{"FiltracaoSimples", new List<string>{"Simple Filtration", "Filtração Simples"}},	
		
		// FiltracaoVacuo		
		{"FiltracaoVacuo", new List<string>{"Vacuum filtration", "Filtração a vácuo"}},	
		
		// Flotacao		
		{"Flotacao", new List<string>{"Flotation", "Flotação"}},	
		
		//FunilSeparacao		
		{"FunilSeparacao", new List<string>{"Separation Funnel", "Funil de separação"}},	
		
		//Levigacao		
		{"Levigacao", new List<string>{"Levigation", "Levigação"}},	
		
		// atomos		
		{"AtomoNe", new List<string>{"Rutherford's model", "Modelo de Rutherford"}},
		{"Dalton", new List<string>{"Dalton's model", "Modelo de Dalton"}},
		{"Modelo_de_eletrizacao", new List<string>{"Eletronic model", "Modelo de eletrização"}},	
		{"Modelo_Thomson", new List<string>{"Thomson's model", "Modelo de Thomson"}},	
		{"NomesElementos", new List<string>{"Elements", "Elementos"}},	
		{"Rutherford-Bohr", new List<string>{"Rutherford-Bohr's model", "Modelo de Rutherford-Bohr"}},
		{"Tudo_de_Croocks", new List<string>{"Crookes' tube", "Tubo de Crookes"}},	
		{"Rutherford", new List<string>{"Rutherford's Experiment", "Experimento de Rutherford"}}		
	};

    /// <summary>
    /// Returns the label for objectName at list position index, where 0 is English and 1 is
    /// Portuguese. The index is a plain argument, not read from languageIndex, so a caller that
    /// wants the current language passes GetLanguage() itself. For example, ("Brazil", 1) finds the
    /// list {"Brazil", "Brasil"} and returns "Brasil", while ("Brazil", 0) returns "Brazil".
    /// </summary>
    public static string GetDisplayName(string objectName, int index)
    {
        // Checking the key first turns an unknown name into a returned value instead of the
        // KeyNotFoundException the dictionary indexer would throw. A null objectName is not caught
        // here, because Dictionary rejects a null key with ArgumentNullException. The cost is two
        // hash lookups for each found name: this check and the indexer below.
        if (!displayNames.ContainsKey(objectName))
        {
            // Unknown names give an empty string, not null, so the result can be shown as is. No
            // list in the table holds an empty string, so an empty result always means the name
            // was not in the table. For example, ("Atlantis", 0) or ("brazil", 1) both return ""
            // rather than throwing.
            return string.Empty;
        }

        // Looks up the same key a second time, then indexes the list by position. Only positions 0
        // and 1 exist in each list, so any other index, such as 2 or -1, throws
        // ArgumentOutOfRangeException instead of returning an empty string. The key check above
        // guards only the name, never the index, so a caller with an unchecked index must validate
        // it.
        return displayNames[objectName][index];
    }

    /// <summary>
    /// Returns the shared language slot in a form GetDisplayName accepts directly as its index.
    /// With the starting value 1, the pair GetDisplayName("Japan", GetLanguage()) resolves to
    /// "Japão", the Portuguese label.
    /// </summary>
    public static int GetLanguage()
    {
        // Reads the static field directly, so every caller sees the same value at the time of the
        // call. The result can be compared with (int)Languages.ENGLISH or
        // (int)Languages.PORTUGUESE to tell which position of the lists is in use.
        return languageIndex;
    }
}
