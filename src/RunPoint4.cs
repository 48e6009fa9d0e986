/*
 * Runs a four-team group whose state is kept in encrypted files under Caminho: runPoint.bin for
 * settings and phase, teamsList.bin for team standings and scheduled.bin for fixtures. Create
 * stores the state, schedules a three-phase round robin with GerarJogos, then writes the team list
 * and the settings; Load restores them from those files. Each ExecutaFase call advances Fase by
 * one and settles that phase's fixtures, either simulated by Jogo.ResolveJogo or taken from the
 * Result of the player's match. It then re-sorts ListaTime and rewrites both files. ListaTime is
 * shared by all of these and is reordered in place.
 */
using System;
using System.Xml;

public class RunPoint4
{

    public byte Id_Player;
    /// <summary>
    /// Four entries, one per team; ExecutaFase and ListaClassificacao index it 0 to 3 and reorder
    /// it by standing.
    /// </summary>
    public TimeDados[] ListaTime = new TimeDados[4]; // configuração da lista dos dados
    /// <summary>
    /// Replaced by Create; Load writes QtdSet and Nivel into this instance in place.
    /// </summary>
    public GameConfig ConfigCup = new GameConfig(0, 0); // configuração da copa.


    #region Propriedades
    public int Id
    {
        get;
        set;
    }

    public bool Player // se existir player igual a true, ou não igual a falso.
    {
        get;
        set;
    }

    /// <summary>
    /// Starts at 0 in Create; ExecutaFase raises it before reading fixtures, so its first call
    /// plays phase 1.
    /// </summary>
    public byte Fase // Fase que a copa  esta.
    {
        get;
        set;
    }

    /// <summary>
    /// File names are concatenated straight onto this value, so it needs its trailing separator.
    /// </summary>
    public string Caminho
    {
        get;
        set;
    }
    #endregion

    #region Construtor
    public RunPoint4()
    {

    }
    #endregion

    #region Método

    /// <summary>
    /// Método de criação e gravação de arquivo.
    /// </summary>
    /// <param name="_player">Valor True para jogador existente, false para jogadores pre-definidos(CPU).</param>
    /// <param name="_configCup">Valor tipo GameConfig com as configurações pré estabelecidas.</param>
    /// <param name="_listaTimes">Valor tipo TimeDados com a lista dos 4 times selecionados.</param>
    public void Create(bool _player, byte _id_Player, GameConfig _configCup, TimeDados[] _listaTimes, string _caminho)
    {
        this.Player = _player;
        this.Id_Player = _id_Player;
        this.ListaTime = _listaTimes;
        this.Fase = 0;
        this.Caminho = _caminho;
        this.ConfigCup = _configCup;

        // GerarJogos reads ListaTime and Caminho, so it must run after they are assigned above.
        GerarJogos();

        this.ListaTime = _listaTimes;
        SaveListTime();
        Save();

    }

    /// <summary>
    /// Método que salva no arquivo XML todas as configurações relacionadas as 4 copas.
    /// </summary>
    public void Save()
    {

        XML xmlFile;
        // An existing file is loaded and gets one more dados record; only a missing file starts
        // with a fresh "dadosPai" root. ExecutaFase deletes the file before calling Save, so
        // afterwards the file holds the single record that Load reads.
        if (XML.fileExists(Caminho + "runPoint.bin"))
        {
            xmlFile = new XML(Caminho + "runPoint.bin");
            xmlFile.LoadDecrypt();
        }
        else
        {
            xmlFile = new XML(Caminho + "runPoint.bin");
            xmlFile.AppendChild(xmlFile.CreateElement("dadosPai"));
            xmlFile.SaveEncrypt();
        }

        XmlNode NewXmlNode = xmlFile.CreateElement("dados");
        // The id is written as 1 in every record.
        NewXmlNode.AppendChild(xmlFile.createElements("id", 1));
        NewXmlNode.AppendChild(xmlFile.createElements("qtdSet", ConfigCup.QtdSet));
        NewXmlNode.AppendChild(xmlFile.createElements("nivel", ConfigCup.Nivel));
        NewXmlNode.AppendChild(xmlFile.createElements("player", Player));
        NewXmlNode.AppendChild(xmlFile.createElements("idPlayer", Id_Player));

        NewXmlNode.AppendChild(xmlFile.createElements("fase", Fase));

        xmlFile.FirstChild.AppendChild(NewXmlNode);
        xmlFile.SaveEncrypt();

    }
    /// <summary>
    /// Método de carga de arquivo XML para carregar as pré-definições das 4 copas.
    /// </summary>
    public void Load()
    {
        XmlNodeList NodePontoFase = FuncoesXml.CarregaLista(Caminho + "runPoint.bin", "dados");

        Id = Convert.ToByte(NodePontoFase[0]["id"].InnerText);
        ConfigCup.QtdSet = Convert.ToByte(NodePontoFase[0]["qtdSet"].InnerText);
        ConfigCup.Nivel = Convert.ToByte(NodePontoFase[0]["nivel"].InnerText);
        Player = Convert.ToBoolean(NodePontoFase[0]["player"].InnerText);
        Id_Player = Convert.ToByte(NodePontoFase[0]["idPlayer"].InnerText);

        Fase = Convert.ToByte(NodePontoFase[0]["fase"].InnerText);

        XmlNodeList NodeListaTimes = FuncoesXml.CarregaLista(Caminho + "teamsList.bin", "listaTimes");

        // Takes the first four listaTimes records in file order; with fewer than four, the
        // XmlNodeList indexer returns null and the read throws.
        for (int c = 0; c < 4; c++)
        {
            int IdTime = Convert.ToInt16(NodeListaTimes[c]["idTime"].InnerText);
            ListaTime[c] = TimeDados.RetornaTimeDados(IdTime, Caminho);
        }
    }
    /// <summary>
    /// Método que gera todos os jogos no arquivo XML.
    /// </summary>
    public void GerarJogos()
    {
        // Writes the six pairings of a four-team round robin, two per phase, by ListaTime position
        // at call time: phase 1 is 0-1 and 2-3, phase 2 is 0-2 and 1-3, phase 3 is 0-3 and 1-2.
        // Each team plays once per phase, and each call appends six more records to scheduled.bin.
        Jogo myJogo = new Jogo();
        myJogo.CaminhoMarcaJogo = Caminho;

        myJogo.GravarAgenda(ListaTime[0].IdTime, ListaTime[1].IdTime, 1);
        myJogo.GravarAgenda(ListaTime[2].IdTime, ListaTime[3].IdTime, 1);

        myJogo.GravarAgenda(ListaTime[0].IdTime, ListaTime[2].IdTime, 2);
        myJogo.GravarAgenda(ListaTime[1].IdTime, ListaTime[3].IdTime, 2);

        myJogo.GravarAgenda(ListaTime[0].IdTime, ListaTime[3].IdTime, 3);
        myJogo.GravarAgenda(ListaTime[1].IdTime, ListaTime[2].IdTime, 3);
    }

    /// <summary>
    /// Calcula os resultados de todos os jogos agendados de cada time baseado no ID da fase...
    /// </summary>
    public void ExecutaFase(int[] Result)
    {
        // Raised before the scan, so fixtures of any other phase number are skipped.
        Fase++;

        XmlNodeList listaEventos = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");

        for (int y = 0; y < listaEventos.Count; y++)
        {
            if (Convert.ToInt16(listaEventos[y]["fase"].InnerText) == Fase)
            {
                // RetornaTime does not use the path argument; the teams come from Global.teamsList
                // by id.
                Team timeA = Team.RetornaTime(Convert.ToInt16(listaEventos[y]["idTimeA"].InnerText), Global.rootTournaments);
                Team timeB = Team.RetornaTime(Convert.ToInt16(listaEventos[y]["idTimeB"].InnerText), Global.rootTournaments);
                //Caso o jogador esteja presente altera apenas o que foi definido no método.
                // A group without the player (Player false, Id_Player 0) simulates every match,
                // Black's too, whose team id is 0.
                if (!Player || ((timeA.Id != Id_Player) && (timeB.Id != Id_Player)))
                {
                    // The match and its sets are written to game.bin and set.bin under Caminho;
                    // result is read from timeA's side.
                    int[] result = Jogo.ResolveJogo(timeA, timeB, ConfigCup.QtdSet, Caminho);

                    // Teams are found by Id, not position, because ListaClassificacao reorders
                    // ListaTime after every fixture. A win adds one to Pontuacao and a loss adds
                    // nothing to it.
                    for (int c = 0; c < 4; c++)
                    {
                        if (ListaTime[c].Id == timeA.Id)
                        {
                            if (result[0] == 0)
                            {
                                ListaTime[c].JogoVencido += 1;
                                ListaTime[c].Pontuacao += 1;
                            }
                            else
                            {
                                ListaTime[c].JogoPerdido += 1;
                            }
                            // timeA takes slots 1 and 2 as its own sets and points, and slots 3
                            // and 4 as the opponent's.
                            ListaTime[c].SetVencido += result[1];
                            ListaTime[c].PontoFeito += result[2];
                            ListaTime[c].SetPerdido += result[3];
                            ListaTime[c].PontoPerdido += result[4];
                        }
                        else if (ListaTime[c].Id == timeB.Id)
                        {
                            // timeB gets the mirrored tallies: 1 in result[0] is its win, and
                            // slots 3 and 4 are its own.
                            if (result[0] == 1)
                            {
                                ListaTime[c].JogoVencido += 1;
                                ListaTime[c].Pontuacao += 1;
                            }
                            else
                            {
                                ListaTime[c].JogoPerdido += 1;
                            }
                            ListaTime[c].SetVencido += result[3];
                            ListaTime[c].PontoFeito += result[4];
                            ListaTime[c].SetPerdido += result[1];
                            ListaTime[c].PontoPerdido += result[2];
                        }
                    }
                }//Trabalhar com a classe Jogo para gerar os vencedores e os perdedores.
                else
                {//Caso o jogador esteja no jogo agendando executa apenas a baseada no resultado da fase jogada.
                    // Result must use ResolveJogo's layout, seen from the fixture's timeA
                    // whichever side the player is on. The outer loop updates the player's entry
                    // and an inner scan updates the opponent's.
                    for (int c = 0; c < 4; c++)
                    {
                        if ((ListaTime[c].Id == timeA.Id) && (timeA.Id == Id_Player))
                        {
                            if (Result[0] == 0)
                            {
                                ListaTime[c].JogoVencido += 1;
                                ListaTime[c].Pontuacao += 1;
                            }
                            else
                            {
                                ListaTime[c].JogoPerdido += 1;
                            }
                            ListaTime[c].SetVencido += Result[1];
                            ListaTime[c].PontoFeito += Result[2];
                            ListaTime[c].SetPerdido += Result[3];
                            ListaTime[c].PontoPerdido += Result[4];

                            // Finds the opponent, timeB, and gives it the mirrored tallies.
                            for (int c1 = 0; c1 < 4; c1++)
                            {
                                if (ListaTime[c1].Id == timeB.Id)
                                {
                                    if (Result[0] == 1)
                                    {
                                        ListaTime[c1].JogoVencido++;
                                        ListaTime[c1].Pontuacao++;
                                    }
                                    else
                                    {
                                        ListaTime[c1].JogoPerdido++;
                                    }
                                    ListaTime[c1].SetVencido += Result[3];
                                    ListaTime[c1].PontoFeito += Result[4];
                                    ListaTime[c1].SetPerdido += Result[1];
                                    ListaTime[c1].PontoPerdido += Result[2];
                                }
                            }
                        }
                        else if ((ListaTime[c].Id == timeB.Id) && (timeB.Id == Id_Player))
                        {
                            if (Result[0] == 1)
                            {
                                ListaTime[c].JogoVencido += 1;
                                ListaTime[c].Pontuacao += 1;
                            }
                            else
                            {
                                ListaTime[c].JogoPerdido += 1;
                            }
                            ListaTime[c].SetVencido += Result[3];
                            ListaTime[c].PontoFeito += Result[4];
                            ListaTime[c].SetPerdido += Result[1];
                            ListaTime[c].PontoPerdido += Result[2];

                            for (int c1 = 0; c1 < 4; c1++)
                            {
                                if (ListaTime[c1].Id == timeA.Id)
                                {
                                    if (Result[0] == 0)
                                    {
                                        ListaTime[c1].JogoVencido++;
                                        ListaTime[c1].Pontuacao++;
                                    }
                                    else
                                    {
                                        ListaTime[c1].JogoPerdido++;
                                    }
                                    ListaTime[c1].SetVencido += Result[1];
                                    ListaTime[c1].PontoFeito += Result[2];
                                    ListaTime[c1].SetPerdido += Result[3];
                                    ListaTime[c1].PontoPerdido += Result[4];
                                }
                            }
                        }
                    }
                }//resultado do jogo é passado pelo parâmetro Result[].
            }
            // Runs after every fixture read, whether played or skipped, so positions can change
            // between fixtures.
            this.ListaClassificacao();
        }
        // Save appends to an existing runPoint.bin, so deleting it first leaves only the new
        // record; teamsList.bin is deleted the same way before SaveListTime.
        XML.fileDelete(Caminho + "teamsList.bin");
        SaveListTime();
        XML.fileDelete(Caminho + "runPoint.bin");
        Save();
    }

    /// <summary>
    /// Método que salva no arquivo XML a lista de times.
    /// </summary>
    public void SaveListTime()
    {
        // Writes the teams in current ListaTime order; Load reads the first four listaTimes
        // records back by position.
        ListaTime[0].Gravar(Caminho + "teamsList.bin");
        ListaTime[1].Gravar(Caminho + "teamsList.bin");
        ListaTime[2].Gravar(Caminho + "teamsList.bin");
        ListaTime[3].Gravar(Caminho + "teamsList.bin");
    }

    /// <summary>
    /// Ordena de forma descendente a lista de pontuação dos times na copa.
    /// </summary>
    public void ListaClassificacao()
    {
        // Bubble sort over four entries: passes with i = 4, 3 and 2 compare pairs k = 0..2, 0..1
        // and 0, six comparisons in all. Adjacent entries are swapped when ListaTime[k +
        // 1].Maior(ListaTime[k]) is true, so each pass pushes the lowest-ranked remaining team to
        // the end.
        int i = 4;

        TimeDados aux = null;

        for (; i > 1; i--)
        {
            for (int k = 0; k < i - 1; k++)
            {
                if (ListaTime[k + 1].Maior(ListaTime[k]))
                {
                    aux = ListaTime[k];
                    ListaTime[k] = ListaTime[k + 1];
                    ListaTime[k + 1] = aux;

                }

            }
        }
    }
    #endregion
}
