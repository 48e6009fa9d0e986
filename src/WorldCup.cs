/*
 * Runs a sixteen-team world cup saved as encrypted XML files: four groups of four, each a
 * RunPoint4 with its own folder, followed by an EliminationWorld knockout. Create wipes the
 * folders, shuffles the teams, deals them into the groups and saves the cup state; Load restores
 * that state and each group from disk. Each ExecutaFase call plays one round with the match
 * results passed in, then rewrites the cup file with Fase advanced by one. Fase 1 to 3 play the
 * groups, the knockout is built at the end of Fase 3, and from Fase 4 on each call advances the
 * knockout.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
using System;

public class WorldCup
{
    /// <summary>
    /// Filled by LoadTimes: index 0 is the player's team, 1 to 15 are shuffled, and each block of
    /// four seeds one group.
    /// </summary>
    public TimeDados[] ListaTime = new TimeDados[16];
    public GameConfig ConfigCup = new GameConfig(0, 0);

    public RunPoint4 _RunPoint1 = new RunPoint4();
    public RunPoint4 _RunPoint2 = new RunPoint4();
    public RunPoint4 _RunPoint3 = new RunPoint4();
    public RunPoint4 _RunPoint4 = new RunPoint4();
    public EliminationWorld Elimination1 = new EliminationWorld();

    /// <summary>
    /// Relative paths under Global.rootTournaments; criaPastasWorldCup creates the matching folders
    /// under persistentDataPath.
    /// </summary>
    public string CaminhoCup = Global.rootTournaments + "WorldCup/";
    public string CaminhoRunPoint1 = Global.rootTournaments + "WorldCup/RunPoint1/";
    public string CaminhoRunPoint2 = Global.rootTournaments + "WorldCup/RunPoint2/";
    public string CaminhoRunPoint3 = Global.rootTournaments + "WorldCup/RunPoint3/";
    public string CaminhoRunPoint4 = Global.rootTournaments + "WorldCup/RunPoint4/";
    public string CaminhoElimination = Global.rootTournaments + "WorldCup/Elimination/";

    #region ------ Propriedades da Classe
    public byte IdPlayer { get; set; }

    /// <summary> Para comecar com fase 1 tem que salvar no xml o valor 1
    /// Fase == 1  -  RunPoint1
    /// Fase == 2  -  RunPoint2
    /// Fase == 3  -  RunPoint3
    /// Fase == 4  -  RunPoint4
    /// Fase == 5  -  quartas de final
    /// Fase == 6  -  semi final
    /// Fase == 7  -  final
    /// </summary>
    public byte Fase { get; set; }
    /// <summary>
    /// Cenario de Cada partida
    /// </summary>
    public byte Cenario { get; set; }
    #endregion

    /// <summary>
    /// Cria o arquivo do campeonato mundial
    /// </summary>
    /// <param name="_qtdSet">quantidade de sets</param>
    /// <param name="_nivel">nivel do player</param>
    /// <param name="_idPlayer">id do player</param>
    /// <param name="_listaTimes">array do campeonato. O play em posição 0</param>
    /// <param name="aCenario">Cenario escolhido</param>
    public void Create(byte _qtdSet, byte _nivel, byte _idPlayer, byte[] _listaTimes, byte aCenario)
    {
        // Deletes any earlier world cup on disk, so starting a new one discards the previous
        // progress.
        criaPastasWorldCup();

        // The cup starts at Fase 1; ConfigCup carries sets and level into every group.
        ConfigCup = new GameConfig(_qtdSet, _nivel);
        IdPlayer = _idPlayer;
        Fase = 1;
        Cenario = aCenario;

        LoadTimes(_listaTimes);
        // One four-slot array is refilled for each group in turn; only the first group is created
        // with the player flag and id, the other three get false and 0.
        TimeDados[] _times = new TimeDados[4];
        _times[0] = ListaTime[0];
        _times[1] = ListaTime[1];
        _times[2] = ListaTime[2];
        _times[3] = ListaTime[3];
        _RunPoint1.Create(true, _idPlayer, ConfigCup, _times, CaminhoRunPoint1);

        _times[0] = ListaTime[4];
        _times[1] = ListaTime[5];
        _times[2] = ListaTime[6];
        _times[3] = ListaTime[7];
        _RunPoint2.Create(false, 0, ConfigCup, _times, CaminhoRunPoint2);

        _times[0] = ListaTime[8];
        _times[1] = ListaTime[9];
        _times[2] = ListaTime[10];
        _times[3] = ListaTime[11];
        _RunPoint3.Create(false, 0, ConfigCup, _times, CaminhoRunPoint3);

        _times[0] = ListaTime[12];
        _times[1] = ListaTime[13];
        _times[2] = ListaTime[14];
        _times[3] = ListaTime[15];
        _RunPoint4.Create(false, 0, ConfigCup, _times, CaminhoRunPoint4);

        // Save runs after criaPastasWorldCup removed the folder, so it writes a fresh file with a
        // single dados node.
        Save();
    }

    public void Save()
    {
        XML _xml;
        // An existing file is loaded and gets one more dados node appended; a missing file is
        // created with a dadosPai root first.
        if (XML.fileExists(CaminhoCup + "worldCup.bin"))
        {
            _xml = new XML(CaminhoCup + "worldCup.bin");
            _xml.LoadDecrypt();
        }
        else
        {
            _xml = new XML(CaminhoCup + "worldCup.bin");
            _xml.AppendChild(_xml.CreateElement("dadosPai"));
            _xml.SaveEncrypt();
        }

        XmlNode node = _xml.CreateElement("dados");
        // Fields are stored by element name so Load can read them back under the same names.
        node.AppendChild(_xml.createElements("idPlayer", this.IdPlayer));
        node.AppendChild(_xml.createElements("fase", this.Fase));
        node.AppendChild(_xml.createElements("qtdSet", ConfigCup.QtdSet));
        node.AppendChild(_xml.createElements("nivel", ConfigCup.Nivel));
        node.AppendChild(_xml.createElements("cenario", this.Cenario));

        _xml.FirstChild.AppendChild(node);

        _xml.SaveEncrypt();
    }

    public void Load()
    {
        // Reads the first dados node only, which is why ExecutaFase deletes the file before each
        // Save.
        XmlNodeList _nlDados = FuncoesXml.CarregaLista(CaminhoCup + "worldCup.bin", "dados");

        // Throws if the file holds no dados node, or a field is missing or not a number from 0 to
        // 255.
        IdPlayer = Convert.ToByte(_nlDados[0]["idPlayer"].InnerText);
        Fase = Convert.ToByte(_nlDados[0]["fase"].InnerText);
        ConfigCup.QtdSet = Convert.ToByte(_nlDados[0]["qtdSet"].InnerText);
        ConfigCup.Nivel = Convert.ToByte(_nlDados[0]["nivel"].InnerText);
        this.Cenario = Convert.ToByte(_nlDados[0]["cenario"].InnerText);

        //xml
        _RunPoint1.Caminho = CaminhoRunPoint1;
        // Each group loads from the folder just assigned to its Caminho, so the path must be set
        // before Load.
        _RunPoint1.Load();
        _RunPoint2.Caminho = CaminhoRunPoint2;
        _RunPoint2.Load();
        _RunPoint3.Caminho = CaminhoRunPoint3;
        _RunPoint3.Load();
        _RunPoint4.Caminho = CaminhoRunPoint4;
        _RunPoint4.Load();
    }

    private void LoadTimes(byte[] _listaTimes)
    {
        // _listaTimes must hold at least 16 ids; entries 1 to 15 go into a draw pool.
        ArrayList LTimesSorteados = new ArrayList();
        for (int i = 1; i < 16; i++)
            LTimesSorteados.Add(_listaTimes[i]);

        ListaTime[0] = new TimeDados();
        ListaTime[0].IdTime = _listaTimes[0];
        ListaTime[0].Nome = Team.RetornaTime(_listaTimes[0], Global.rootTournaments).Nome;
        ListaTime[0].Gravar(CaminhoCup + "teamsList.bin");

        int contaTime;
        byte count = 1;
        System.Random random = new System.Random();

        // Draws without replacement: each pass takes a random pool entry, stores it at the next
        // slot and removes it, so 15 passes fill slots 1 to 15 with a permutation of the pool.
        while (LTimesSorteados.Count > 0)
        {
            //randomiza lista de times
            contaTime = random.Next(0, LTimesSorteados.Count);

            ListaTime[count] = new TimeDados();
            ListaTime[count].IdTime = Convert.ToByte(LTimesSorteados[contaTime]);
            ListaTime[count].Nome = Team.RetornaTime(Convert.ToInt16(LTimesSorteados[contaTime]), Global.rootTournaments).Nome;
            // Every team, including the player's, is appended to teamsList.bin in final slot
            // order.
            ListaTime[count].Gravar(CaminhoCup + "teamsList.bin");

            LTimesSorteados.RemoveAt(contaTime);
            count++;
        }
    }

    /// <summary> Executa o grupo da vezProbabilidade
    /// Fase == 1  -  RunPoint1
    /// Fase == 2  -  RunPoint2
    /// Fase == 3  -  RunPoint3
    /// Fase == 4  -  RunPoint4
    /// Fase == 5  -  Elimination1 > quartas de final
    /// Fase == 6  -  Elimination1 > semi final
    /// Fase == 7  -  Elimination1 > final
    /// </summary>
    /// <param name="Result">Array com resultados. Formado >> [SetsSimA, SetsSimB, Cenario, PontosSimA, PontosSimB] []</param>
    public void ExecutaFase(int[] Result)
    {
        // roda Runpoints
        if (Fase < 3)
        {
            // On Fase 1 and 2 every group loads its saved state and plays the round with the same
            // Result array.
            _RunPoint1.Load();
            _RunPoint1.ExecutaFase(Result);
            _RunPoint2.Load();
            _RunPoint2.ExecutaFase(Result);
            _RunPoint3.Load();
            _RunPoint3.ExecutaFase(Result);
            _RunPoint4.Load();
            _RunPoint4.ExecutaFase(Result);
        }

        // inclui o time na fase elimination
        if (Fase == 3)
        {
            _RunPoint1.Load();
            _RunPoint1.ExecutaFase(Result);
            _RunPoint2.Load();
            _RunPoint2.ExecutaFase(Result);
            _RunPoint3.Load();
            _RunPoint3.ExecutaFase(Result);
            _RunPoint4.Load();
            _RunPoint4.ExecutaFase(Result);

            // The third group round also builds the knockout bracket in its own folder, ready for
            // Fase 4.
            Elimination1.Caminho = this.CaminhoElimination;
            Elimination1.Create();
        }

        // Verificação Eliminatorias Mata-Mata
        if (Fase >= 4)
        {
            // Elimination1 is reloaded and given the current Fase so it plays the matching
            // knockout round.
            Elimination1.Load();
            Elimination1.Fase = this.Fase;
            Elimination1.ExecutaFase(Result);
        }

        // Deleting before Save leaves exactly one dados node, so Load sees the advanced Fase; for
        // example Fase 3 plays the last group round and is saved as 4.
        XML.fileDelete(CaminhoCup + "worldCup.bin");
        Fase++;
        Save();

        // executa a lista de classificação, mostrando na console. não retorno nada (void)
        _RunPoint1.ListaClassificacao();
    }

    public ArrayList RetornaResultadosChave1()
    {
        ArrayList _lResult = new ArrayList();
        string[] _data;

        // Each row is name, points, games played as losses plus wins, set balance and point
        // balance, all as strings, in the order the group holds its teams.
        for (int i = 0; i < 4; i++)
        {
            _data = new string[5];
            _data[0] = _RunPoint1.ListaTime[i].Nome;
            _data[1] = _RunPoint1.ListaTime[i].Pontuacao.ToString();
            _data[2] = (_RunPoint1.ListaTime[i].JogoPerdido + _RunPoint1.ListaTime[i].JogoVencido).ToString();
            _data[3] = _RunPoint1.ListaTime[i].SaldoSet().ToString();
            _data[4] = _RunPoint1.ListaTime[i].SaldoPontos().ToString();

            _lResult.Add(_data);
        }
        return _lResult;
    }
    public ArrayList RetornaResultadosChave2()
    {
        ArrayList _lResult = new ArrayList();
        string[] _data;

        // Same five-column rows as RetornaResultadosChave1, built from the second group.
        for (int i = 0; i < 4; i++)
        {
            _data = new string[5];
            _data[0] = _RunPoint2.ListaTime[i].Nome;
            _data[1] = _RunPoint2.ListaTime[i].Pontuacao.ToString();
            _data[2] = (_RunPoint2.ListaTime[i].JogoPerdido + _RunPoint2.ListaTime[i].JogoVencido).ToString();
            _data[3] = _RunPoint2.ListaTime[i].SaldoSet().ToString();
            _data[4] = _RunPoint2.ListaTime[i].SaldoPontos().ToString();

            _lResult.Add(_data);
        }
        return _lResult;
    }
    public ArrayList RetornaResultadosChave3()
    {
        ArrayList _lResult = new ArrayList();
        string[] _data;

        for (int i = 0; i < 4; i++)
        {
            _data = new string[5];
            _data[0] = _RunPoint3.ListaTime[i].Nome;
            _data[1] = _RunPoint3.ListaTime[i].Pontuacao.ToString();
            _data[2] = (_RunPoint3.ListaTime[i].JogoPerdido + _RunPoint3.ListaTime[i].JogoVencido).ToString();
            _data[3] = _RunPoint3.ListaTime[i].SaldoSet().ToString();
            _data[4] = _RunPoint3.ListaTime[i].SaldoPontos().ToString();

            _lResult.Add(_data);
        }
        return _lResult;
    }
    public ArrayList RetornaResultadosChave4()
    {
        ArrayList _lResult = new ArrayList();
        string[] _data;

        for (int i = 0; i < 4; i++)
        {
            _data = new string[5];
            _data[0] = _RunPoint4.ListaTime[i].Nome;
            _data[1] = _RunPoint4.ListaTime[i].Pontuacao.ToString();
            _data[2] = (_RunPoint4.ListaTime[i].JogoPerdido + _RunPoint4.ListaTime[i].JogoVencido).ToString();
            _data[3] = _RunPoint4.ListaTime[i].SaldoSet().ToString();
            _data[4] = _RunPoint4.ListaTime[i].SaldoPontos().ToString();

            _lResult.Add(_data);
        }
        return _lResult;
    }

    /// <summary>
    /// Retorna lista de 8 times da classificação dos 2 primeiros colocados das chave
    /// </summary>
    /// <returns></returns>
    public ArrayList RetornaTimesQuarta()
    {
        // Rows 0 and 1 of each group are taken as first and second place; the list pairs each
        // winner with the other group's runner-up: A1, B2, B1, A2, then C1, D2, D1, C2.
        ArrayList _lTime = new ArrayList();

        //runpoint1
        string[] linha = (string[])RetornaResultadosChave1()[0];
        _lTime.Add(linha[0]);
        linha = (string[])RetornaResultadosChave2()[1];
        _lTime.Add(linha[0]);

        linha = (string[])RetornaResultadosChave2()[0];
        _lTime.Add(linha[0]);
        linha = (string[])RetornaResultadosChave1()[1];
        _lTime.Add(linha[0]);

        //runpoint2
        linha = (string[])RetornaResultadosChave3()[0];
        _lTime.Add(linha[0]);
        linha = (string[])RetornaResultadosChave4()[1];
        _lTime.Add(linha[0]);

        linha = (string[])RetornaResultadosChave4()[0];
        _lTime.Add(linha[0]);
        linha = (string[])RetornaResultadosChave3()[1];
        _lTime.Add(linha[0]);

        return _lTime;

    }

    public bool PassouParaSemiFinal()
    {
        // Each of these queries reloads the knockout state from disk before answering.
        Elimination1.Load();
        return Elimination1.Player;
    }
    public bool PassouParaQuartasFinal()
    {
        Elimination1.Load();
        return Elimination1.PassouParaQuartadeFinal();
    }

    public string[] RetornaVencedoresQuartas()
    {
        Elimination1.Load();
        return Elimination1.RetornaVencedoresQuartas();
    }
    public string[] RetornaVencedoresSemiFinal()
    {
        Elimination1.Load();
        return Elimination1.RetornaVencedoresSemi();
    }

    #region FUNÇÕES AUXILIARES

    public static void criaPastasWorldCup()
    {
        // Recursive delete removes the whole previous cup, including group and elimination files,
        // before the six folders are recreated.
        if (System.IO.Directory.Exists(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup"))
        {
            System.IO.Directory.Delete(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup", true);
        }
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup");
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup/RunPoint1");
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup/RunPoint2");
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup/RunPoint3");
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup/RunPoint4");
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + Global.rootTournaments + "WorldCup/Elimination");
    }

    public Team retornaAdversario()
    {
        Team _t = null;
        XmlNodeList _xml;
        // Up to Fase 3 the opponent comes from the group schedule, after that from the elimination
        // schedule.
        if (Fase <= 3)
        {
            //RunPoint1 já contem o caminho dos 4 runpoints
            _xml = FuncoesXml.CarregaLista(CaminhoRunPoint1 + "scheduled.bin", "jAgendado");
        }
        else
        {
            _xml = FuncoesXml.CarregaLista(CaminhoElimination + "scheduled.bin", "jAgendado");
        }

        for (int i = 0; i < _xml.Count; i++)
        {
            // A scheduled match counts only if its fase equals the current Fase and one side is
            // the player's team; the other side is returned, or null when no match qualifies.
            if (Convert.ToInt16(_xml[i]["fase"].InnerText) == Fase)
            {
                Team _tA = Team.RetornaTime(Convert.ToInt16(_xml[i]["idTimeA"].InnerText), Global.rootTournaments);
                Team _tB = Team.RetornaTime(Convert.ToInt16(_xml[i]["idTimeB"].InnerText), Global.rootTournaments);

                if (_tA.Id == this.IdPlayer)
                {
                    _t = _tB;
                    break;
                }
                else if (_tB.Id == this.IdPlayer)
                {
                    _t = _tA;
                    break;
                }
            }
        }
        return _t;
    }

    public bool TorneioWorldCupEstaAndamento()
    {
        // An ongoing cup is detected solely by the presence of worldCup.bin, checked through
        // XML.fileExists with the relative path.
        return XML.fileExists(Global.rootTournaments + "WorldCup/worldCup.bin");
    }

    #endregion

}
