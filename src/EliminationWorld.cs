/*
 * Runs the knockout stage of a world cup tournament, starting from the four group results stored
 * under the RunPoint folders. Create seeds eight teams into first-round slots, writes the opening
 * schedule to scheduled.bin and calls Save. Save stores the settings in elimination.bin and the
 * eight teams, in slot order, in teamsList.bin, and Load reads that same state back. ExecutaFase
 * resolves the matches of the current Fase from scheduled.bin and replaces that file with the next
 * round's pairings. After the finals phase it also writes classification.bin. The Retorna and
 * Passou methods read back whatever scheduled.bin and classification.bin hold when they are
 * called.
 */
using UnityEngine;
using System;
using System.Xml;

public class EliminationWorld
{
    /// <summary>
    /// True when Create found Id_Player among the first two ListaTime entries it checked; the value
    /// is saved and reloaded with the other settings.
    /// </summary>
    public bool Player { get; set; }
    public int Fase { get; set; }
    public byte Id_Player;
    /// <summary>
    /// Eight bracket slots, where slots 2k and 2k+1 meet in the first round, so the order Create
    /// fills them in is the bracket itself.
    /// </summary>
    public TimeDados[] ListaTime = new TimeDados[8];
    /// <summary>
    /// Placeholder config that Create or Load replaces before any match is resolved.
    /// </summary>
    public GameConfig ConfigCup = new GameConfig(0,0);
    /// <summary>
    /// Folder for elimination.bin, teamsList.bin, scheduled.bin and classification.bin; the four
    /// RunPoint paths are the group folders, and only Create reads them.
    /// </summary>
    public string Caminho = Global.rootTournaments+"WorldCup/Elimination/";
    public string CaminhoRunPoint1 = Global.rootTournaments+"WorldCup/RunPoint1/";
    public string CaminhoRunPoint2 = Global.rootTournaments + "WorldCup/RunPoint2/";
    public string CaminhoRunPoint3 = Global.rootTournaments + "WorldCup/RunPoint3/";
    public string CaminhoRunPoint4 = Global.rootTournaments + "WorldCup/RunPoint4/";

    public EliminationWorld()
    {
        
    }

    public void Create()
    {
        // Each group folder is read with a fresh RunPoint4, and only its ListaTime entries 0 and 1
        // are carried into the bracket.
        RunPoint4 _point = new RunPoint4();
        _point.Caminho = CaminhoRunPoint1;
        _point.Load();
        // Config, player id and phase come from the first group folder only. Fase is one past that
        // folder's phase, so a group Fase of 3 gives 4, which matches the round number hard-coded
        // in the schedule writes below and the first branch of ExecutaFase.
        ConfigCup = _point.ConfigCup;
        Id_Player = _point.Id_Player;
        Fase = _point.Fase + 1;
        for (int i = 0; i < 2; i++)
        {
            if (_point.ListaTime[i].Id == Id_Player)
            {
                // The loop stops at the first of the two entries whose Id equals Id_Player; if
                // neither matches, Player ends false.
                Player = true;
                break;
            }
            else
            {
                Player = false;
            }
        }
        // Bracket as filled: group 1 entry 0 in slot 0 meets group 2 entry 1 in slot 1, group 2
        // entry 0 in slot 2 meets group 1 entry 1 in slot 3, and groups 3 and 4 cross the same way
        // in slots 4 to 7 (group 4 entry 0 in slot 6, group 3 entry 1 in slot 7).
        ListaTime[0] = _point.ListaTime[0];
        ListaTime[3] = _point.ListaTime[1];
        _point = new RunPoint4();
        _point.Caminho = CaminhoRunPoint2;
        _point.Load();
        ListaTime[2] = _point.ListaTime[0];
        ListaTime[1] = _point.ListaTime[1];
        _point = new RunPoint4();
        _point.Caminho = CaminhoRunPoint3;
        _point.Load();
        ListaTime[4] = _point.ListaTime[0];
        ListaTime[7] = _point.ListaTime[1];
        _point = new RunPoint4();
        _point.Caminho = CaminhoRunPoint4;
        _point.Load();
        ListaTime[5] = _point.ListaTime[1];
        ListaTime[6] = _point.ListaTime[0];
        Jogo _jg = new Jogo();
        // The old schedule is deleted first so scheduled.bin holds only these four matches,
        // written in slot order; ExecutaFase later relies on that order to pair winners.
        XML.fileDelete(Caminho + "scheduled.bin");
        _jg.CaminhoMarcaJogo = Caminho;
        _jg.GravarAgenda(ListaTime[0].Id, ListaTime[1].Id, 4);
        _jg.GravarAgenda(ListaTime[2].Id, ListaTime[3].Id, 4);
        _jg.GravarAgenda(ListaTime[4].Id, ListaTime[5].Id, 4);
        _jg.GravarAgenda(ListaTime[6].Id, ListaTime[7].Id, 4);
        // elimination.bin is deleted so that Save creates a new file holding one dados node,
        // rather than appending to an earlier one.
        XML.fileDelete(Caminho + "elimination.bin");
        Save();
    }

    /// <summary>
    /// Persists the settings and the eight slots so that Load can rebuild the same bracket later.
    /// </summary>
    public void Save()
    {
        XML _xml;
        // When the file is missing, an empty encrypted root is written first so the append under
        // FirstChild below has a parent.
        if (XML.fileExists(Caminho + "elimination.bin"))
        {
            _xml = new XML(Caminho + "elimination.bin");
            _xml.LoadDecrypt();
        }
        else
        {
            _xml = new XML(Caminho + "elimination.bin");
            _xml.AppendChild(_xml.CreateElement("dadosPai"));
            _xml.SaveEncrypt();
        }
        
        // Each call appends a new dados node, but Load reads only the first dados node, so on an
        // existing file the earlier values are the ones that come back.
        XmlNode no = _xml.CreateElement("dados");
        no.AppendChild(_xml.createElements("qtdSet", ConfigCup.QtdSet));
        no.AppendChild(_xml.createElements("nivel", ConfigCup.Nivel));
        no.AppendChild(_xml.createElements("player", Player));
        no.AppendChild(_xml.createElements("idPlayer", Id_Player));
        no.AppendChild(_xml.createElements("fase", Fase));
        _xml.FirstChild.AppendChild(no);
        _xml.SaveEncrypt();
        // teamsList.bin is rebuilt from scratch. Teams are appended in slot order 0 to 7, which is
        // the order Load reads them back by position. Gravar also replaces each team's Id with the
        // record id it assigns.
        XML.fileDelete(Caminho + "teamsList.bin");
        ListaTime[0].Gravar(Caminho + "teamsList.bin");
        ListaTime[1].Gravar(Caminho + "teamsList.bin");
        ListaTime[2].Gravar(Caminho + "teamsList.bin");
        ListaTime[3].Gravar(Caminho + "teamsList.bin");
        ListaTime[4].Gravar(Caminho + "teamsList.bin");
        ListaTime[5].Gravar(Caminho + "teamsList.bin");
        ListaTime[6].Gravar(Caminho + "teamsList.bin");
        ListaTime[7].Gravar(Caminho + "teamsList.bin");
    }

    /// <summary>
    /// Restores the state written by Save, reading the first dados node of elimination.bin and
    /// eight team entries of teamsList.bin.
    /// </summary>
    public void Load()
    {
        XmlNodeList _lista = FuncoesXml.CarregaLista(Caminho + "elimination.bin", "dados");
        ConfigCup.QtdSet = Convert.ToByte(_lista[0]["qtdSet"].InnerText);
        ConfigCup.Nivel = Convert.ToByte(_lista[0]["nivel"].InnerText);
        Player = Convert.ToBoolean(_lista[0]["player"].InnerText);
        Id_Player = Convert.ToByte(_lista[0]["idPlayer"].InnerText);
        // Fase passes through ToByte, so a stored value above 255 throws OverflowException.
        Fase = Convert.ToByte(_lista[0]["fase"].InnerText);
        _lista = FuncoesXml.CarregaLista(Caminho + "teamsList.bin", "listaTimes");
        for (int _posicao = 0; _posicao < 8; _posicao++)
        {
            // Each position is looked up by its entry's idTime in file order; RetornaTimeDados
            // sets Id to that idTime, so after Load each slot's Id equals its IdTime.
            int _idT = Convert.ToInt16(_lista[_posicao]["idTime"].InnerText);
            ListaTime[_posicao] = TimeDados.RetornaTimeDados(_idT, Caminho);
        }
    }

    /// <summary>
    /// Resolves every scheduled match of the current phase, writes the next phase's schedule, and
    /// after the finals writes the placings. Result[0] == 0 means the player won the player's
    /// match, whichever side the player is on. In the AI matches ResolveJogo's 0 means side A won.
    /// </summary>
    public void ExecutaFase(int[] Result)
    {
        XmlNodeList _lista = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        // Winners and losers are collected in schedule order: the first resolved match fills _w1
        // and _l1, the second fills _w2 and _l2, and so on. Zero marks an empty slot, so a team
        // with Id 0 would not keep its place, and any match after the fourth overwrites _w4 and
        // _l4.
        int _w1 = 0;
        int _w2 = 0;
        int _w3 = 0;
        int _w4 = 0;
        int _l1 = 0;
        int _l2 = 0;
        int _l3 = 0;
        int _l4 = 0;
        for (int _o = 0; _o < _lista.Count; _o++)
        {
            // Only entries tagged with the current Fase are resolved; entries from other phases
            // are skipped.
            if (Convert.ToInt16(_lista[_o]["fase"].InnerText) == Fase)
            {
                // Teams are fetched from the tournaments root folder, not from Caminho.
                Team _time1 = Team.RetornaTime(Convert.ToInt16(_lista[_o]["idTimeA"].InnerText), Global.rootTournaments);
                Team _time2 = Team.RetornaTime(Convert.ToInt16(_lista[_o]["idTimeB"].InnerText), Global.rootTournaments);
                if (_time1.Id != Id_Player && _time2.Id != Id_Player)
                {
                    // Matches without the player are simulated with the configured set count.
                    int[] _result = Jogo.ResolveJogo(_time1, _time2, ConfigCup.QtdSet, Caminho);
                    if (_result[0] == 0)
                    {
                        if (_w1 == 0)
                        {
                            _w1 = _time1.Id;
                        }
                        else if (_w2 == 0)
                        {
                            _w2 = _time1.Id;
                        }
                        else if (_w3 == 0)
                        {
                            _w3 = _time1.Id;
                        }
                        else
                        {
                            _w4 = _time1.Id;
                        }
                        if (_l1 == 0)
                        {
                            _l1 = _time2.Id;
                        }
                        else if (_l2 == 0)
                        {
                            _l2 = _time2.Id;
                        }
                        else if (_l3 == 0)
                        {
                            _l3 = _time2.Id;
                        }
                        else
                        {
                            _l4 = _time2.Id;
                        }
                    }
                    else
                    {
                        if (_w1 == 0)
                        {
                            _w1 = _time2.Id;
                        }
                        else if (_w2 == 0)
                        {
                            _w2 = _time2.Id;
                        }
                        else if (_w3 == 0)
                        {
                            _w3 = _time2.Id;
                        }
                        else
                        {
                            _w4 = _time2.Id;
                        }
                        if (_l1 == 0)
                        {
                            _l1 = _time1.Id;
                        }
                        else if (_l2 == 0)
                        {
                            _l2 = _time1.Id;
                        }
                        else if (_l3 == 0)
                        {
                            _l3 = _time1.Id;
                        }
                        else
                        {
                            _l4 = _time1.Id;
                        }
                    }
                }
                else if (_time1.Id == Id_Player)
                {
                    
                    // The player is side A, so the outcome comes from the caller's Result rather
                    // than from a simulation.
                    if (Result[0] == 0)
                    {
                        if (_w1 == 0)
                        {
                            _w1 = Id_Player;
                        }
                        else if (_w2 == 0)
                        {
                            _w2 = Id_Player;
                        }
                        else if (_w3 == 0)
                        {
                            _w3 = Id_Player;
                        }
                        else
                        {
                            _w4 = Id_Player;
                        }
                        if (_l1 == 0)
                        {
                            _l1 = _time2.Id;
                        }
                        else if (_l2 == 0)
                        {
                            _l2 = _time2.Id;
                        }
                        else if (_l3 == 0)
                        {
                            _l3 = _time2.Id;
                        }
                        else
                        {
                            _l4 = _time2.Id;
                        }
                    }
                    else
                    {
                        // When the player loses, the player goes into the loser list and side B
                        // into the winner list. Each match still adds exactly one id to each list,
                        // so _wN and _lN stay aligned to the Nth match.
                        if (_l1 == 0)
                        {
                            _l1 = Id_Player;
                        }
                        else if (_l2 == 0)
                        {
                            _l2 = Id_Player;
                        }
                        else if (_l3 == 0)
                        {
                            _l3 = Id_Player;
                        }
                        else
                        {
                            _l4 = Id_Player;
                        }
                        if (_w1 == 0)
                        {
                            _w1 = _time2.Id;
                        }
                        else if (_w2 == 0)
                        {
                            _w2 = _time2.Id;
                        }
                        else if (_w3 == 0)
                        {
                            _w3 = _time2.Id;
                        }
                        else
                        {
                            _w4 = _time2.Id;
                        }
                    }
                }
                else
                {
                    // Player is side B; Result[0] == 0 still means the player won, so the player is
                    // recorded as the winner and side A as the loser.
                    if (Result[0] == 0)
                    {
                        if (_w1 == 0)
                        {
                            _w1 = Id_Player;
                        }
                        else if (_w2 == 0)
                        {
                            _w2 = Id_Player;
                        }
                        else if (_w3 == 0)
                        {
                            _w3 = Id_Player;
                        }
                        else
                        {
                            _w4 = Id_Player;
                        }
                        if (_l1 == 0)
                        {
                            _l1 = _time1.Id;
                        }
                        else if (_l2 == 0)
                        {
                            _l2 = _time1.Id;
                        }
                        else if (_l3 == 0)
                        {
                            _l3 = _time1.Id;
                        }
                        else
                        {
                            _l4 = _time1.Id;
                        }

                    }
                    else
                    {
                        if (_l1 == 0)
                        {
                            _l1 = Id_Player;
                        }
                        else if (_l2 == 0)
                        {
                            _l2 = Id_Player;
                        }
                        else if (_l3 == 0)
                        {
                            _l3 = Id_Player;
                        }
                        else
                        {
                            _l4 = Id_Player;
                        }
                        if (_w1 == 0)
                        {
                            _w1 = _time1.Id;
                        }
                        else if (_w2 == 0)
                        {
                            _w2 = _time1.Id;
                        }
                        else if (_w3 == 0)
                        {
                            _w3 = _time1.Id;
                        }
                        else
                        {
                            _w4 = _time1.Id;
                        }
                    }
                }
            }
        }
        // The finished round's schedule is deleted before the next round is written, so
        // scheduled.bin holds only the upcoming matches.
        Jogo _jg = new Jogo();
        XML.fileDelete(Caminho + "scheduled.bin");
        _jg.CaminhoMarcaJogo = Caminho;
        // Phase 4 pairs the winners of matches one and two, and of matches three and four; phases
        // 5 and 6 pair the two winners and the two losers. For example, first-round winners A, B,
        // C, D become A v B and C v D.
        if (Fase == 4)
        {
            _jg.GravarAgenda(_w1, _w2, Fase + 1);
            _jg.GravarAgenda(_w3, _w4, Fase + 1);
        }else if (Fase == 5)
        {
            _jg.GravarAgenda(_w1, _w2, Fase + 1);
            _jg.GravarAgenda(_l1, _l2, Fase + 1);
        }else if (Fase == 6)
        {
            _jg.GravarAgenda(_w1, _w2, Fase + 1);
            _jg.GravarAgenda(_l1, _l2, Fase + 1);
        }

        // In phase 6 the first scheduled match is the one between the phase 5 winners and the
        // second is the one between the phase 5 losers. So _w1 and _l1 place first and second, and
        // _w2 and _l2 place third and fourth. This holds only while scheduled.bin lists matches in
        // the order they were written.
        if(Fase == 6)
        {
            XML _xml;
            // If classification.bin already exists, another dados node is appended, but
            // RetornaClassificaoPlayer reads only the first one.
            if (XML.fileExists(Caminho + "classification.bin"))
            {
                _xml = new XML(Caminho + "classification.bin");
                _xml.LoadDecrypt();
            }
            else
            {
                _xml = new XML(Caminho + "classification.bin");
                _xml.AppendChild(_xml.CreateElement("dadosPai"));
                _xml.SaveEncrypt();
            }
            XmlNode no_ = _xml.CreateElement("dados");
            no_.AppendChild(_xml.createElements("PrimeiroColocado", _w1));
            no_.AppendChild(_xml.createElements("SegundoColocado", _l1));
            no_.AppendChild(_xml.createElements("TerceiroColocado", _w2));
            no_.AppendChild(_xml.createElements("QuartoColocado", _l2));
            _xml.FirstChild.AppendChild(no_);
            _xml.SaveEncrypt();
        }
    }

    /// <summary>
    /// Returns the team names of the first two scheduled matches as A, B, A, B. After phase 4 has
    /// run, these are the four first-round winners. scheduled.bin must hold at least two entries.
    /// </summary>
    public string[] RetornaVencedoresQuartas()
    {
        string[] _n = new string[4];
        XmlNodeList _lista = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        Team _time1 = Team.RetornaTime(Convert.ToInt16(_lista[0]["idTimeA"].InnerText), Global.rootTournaments);
        Team _time2 = Team.RetornaTime(Convert.ToInt16(_lista[0]["idTimeB"].InnerText), Global.rootTournaments);
        Team _time3 = Team.RetornaTime(Convert.ToInt16(_lista[1]["idTimeA"].InnerText), Global.rootTournaments);
        Team _time4 = Team.RetornaTime(Convert.ToInt16(_lista[1]["idTimeB"].InnerText), Global.rootTournaments);
        _n[0] = _time1.Nome;
        _n[1] = _time2.Nome;
        _n[2] = _time3.Nome;
        _n[3] = _time4.Nome;
        return _n;
    }

    /// <summary>
    /// Same read as RetornaVencedoresQuartas. After phase 5 has run, entries 0 and 1 are the match
    /// built from the phase 5 winners, and entries 2 and 3 the match built from its losers.
    /// </summary>
    public string[] RetornaVencedoresSemi()
    {
        string[] _n = new string[4];
        XmlNodeList _lista = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        Team _time1 = Team.RetornaTime(Convert.ToInt16(_lista[0]["idTimeA"].InnerText), Global.rootTournaments);
        Team _time2 = Team.RetornaTime(Convert.ToInt16(_lista[0]["idTimeB"].InnerText), Global.rootTournaments);
        Team _time3 = Team.RetornaTime(Convert.ToInt16(_lista[1]["idTimeA"].InnerText), Global.rootTournaments);
        Team _time4 = Team.RetornaTime(Convert.ToInt16(_lista[1]["idTimeB"].InnerText), Global.rootTournaments);
        _n[0] = _time1.Nome;
        _n[1] = _time2.Nome;
        _n[2] = _time3.Nome;
        _n[3] = _time4.Nome;
        return _n;
    }

    /// <summary>
    /// True when Id_Player is on either side of the first two scheduled matches. After phase 4 has
    /// run, only winners are scheduled, so this means the player won a first-round match.
    /// </summary>
    public bool PassouParaQuartadeFinal()
    {
        bool _n = false;
        XmlNodeList _lista = FuncoesXml.CarregaLista(Caminho + "scheduled.bin", "jAgendado");
        Team _time1 = Team.RetornaTime(Convert.ToInt16(_lista[0]["idTimeA"].InnerText), Global.rootTournaments);
        Team _time2 = Team.RetornaTime(Convert.ToInt16(_lista[0]["idTimeB"].InnerText), Global.rootTournaments);
        Team _time3 = Team.RetornaTime(Convert.ToInt16(_lista[1]["idTimeA"].InnerText), Global.rootTournaments);
        Team _time4 = Team.RetornaTime(Convert.ToInt16(_lista[1]["idTimeB"].InnerText), Global.rootTournaments);
        _n = _time1.Id == Id_Player || _time2.Id == Id_Player || _time3.Id == Id_Player || _time4.Id == Id_Player;
        return _n;
    }

    /// <summary>
    /// Children of the first dados node are written first to fourth place, so child index i gives
    /// place i + 1. Returns -1 when the player is not among the four.
    /// </summary>
    public int RetornaClassificaoPlayer()
    {
        int _classificacao = -1;
        XML _xmlNew = new XML(Caminho + "classification.bin");
        _xmlNew.LoadDecrypt();
        XmlNode _noTimes = _xmlNew.FirstChild.ChildNodes[0];
        for (int i = 0; i < _noTimes.ChildNodes.Count; i++)
        {
            XmlNode _noPlayer = _noTimes.ChildNodes[i];
            // int.Parse throws FormatException if a stored value is not a whole number.
            int _id = int.Parse(_noPlayer.InnerText);
            if(_id == Id_Player)
            {
                _classificacao = i + 1;
                break;
            }
        }
        return _classificacao;
    }
}
