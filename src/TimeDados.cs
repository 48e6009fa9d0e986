/*
 * Holds one team's record and standings figures and moves it to and from encrypted XML lists of
 * listaTimes nodes, read under a listaTimesPai root. Gravar appends a record to the file at a
 * given path. Carregar reads a record back by record id from the dataTeam.bin file named by
 * Caminho. RetornaTimeDados reads a record by team id from a folder's teamsList.bin. Maior orders
 * two teams by their game, set and point balances.
 */
using System;
using System.Xml;

public class TimeDados
{
    /// <summary>
    /// Full file path including dataTeam.bin, filled only through the Caminho setter.
    /// </summary>
    public string _caminho;

    public TimeDados()
    {
        }

    public int Id { get; set; }
    public int IdCampeonato { get; set; }
    public int IdTime { get; set; }
    public string Nome { get; set; }
    public int Pontuacao { get; set; }
    public int JogoVencido { get; set; }
    public int JogoPerdido { get; set; }
    public int SetVencido { get; set; }
    public int SetPerdido { get; set; }
    public int PontoFeito { get; set; }
    public int PontoPerdido { get; set; }

    /// <summary>
    /// The setter takes a folder and appends dataTeam.bin, while the getter returns the full path,
    /// so assigning the getter's value back would add the file name twice.
    /// </summary>
    public string Caminho
    {
        get { return _caminho; }
        set { _caminho = value + "dataTeam.bin"; }
    }

    /// <summary>
    /// Appends a new listaTimes node to the given file, taking its id from RetornarMaiorId for the
    /// listaTimes tag and storing that id in Id, which replaces whatever Id the team held before.
    /// </summary>
    public void Gravar(string _caminhoParametro)
    {
        int id = FuncoesXml.RetornarMaiorId(_caminhoParametro, "listaTimes");
        XML xmlNew = new XML(_caminhoParametro);
        xmlNew.LoadDecrypt();
        XmlNode no = xmlNew.CreateElement("listaTimes");
        Id = id;
        no.AppendChild(xmlNew.createElements("id", id));
        no.AppendChild(xmlNew.createElements("idCampeonato", IdCampeonato));
        no.AppendChild(xmlNew.createElements("idTime", IdTime));
        no.AppendChild(xmlNew.createElements("nome", Nome));
        no.AppendChild(xmlNew.createElements("ponto", Pontuacao));
        no.AppendChild(xmlNew.createElements("jogoVencido", JogoVencido));
        no.AppendChild(xmlNew.createElements("jogoPerdido", JogoPerdido));
        no.AppendChild(xmlNew.createElements("setVencido", SetVencido));
        no.AppendChild(xmlNew.createElements("setPerdido", SetPerdido));
        no.AppendChild(xmlNew.createElements("pontoFeito", PontoFeito));
        no.AppendChild(xmlNew.createElements("pontoPerdido", PontoPerdido));
        xmlNew.FirstChild.AppendChild(no);
        xmlNew.SaveEncrypt();
    }

    public void Carregar(int _id)
    {
        XML xmlNew = new XML(Caminho);
        xmlNew.LoadDecrypt();
        // SelectSingleNode returns null when no entry has that id, and the next line then throws
        // NullReferenceException. Each number goes through ToInt16, so a value outside the Int16
        // range throws OverflowException.
        XmlNode no = xmlNew.SelectSingleNode(string.Format("/listaTimesPai/listaTimes[id={0}]", _id));
        Id = _id;
        IdCampeonato = Convert.ToInt16(no.SelectSingleNode("./idCampeonato").InnerText);
        IdTime = Convert.ToInt16(no.SelectSingleNode("./idTime").InnerText);
        Nome = no.SelectSingleNode("./nome").InnerText;
        Pontuacao = Convert.ToInt16(no.SelectSingleNode("./ponto").InnerText);
        JogoVencido = Convert.ToInt16(no.SelectSingleNode("./jogoVencido").InnerText);
        JogoPerdido = Convert.ToInt16(no.SelectSingleNode("./jogoPerdido").InnerText);
        SetVencido = Convert.ToInt16(no.SelectSingleNode("./setVencido").InnerText);
        SetPerdido = Convert.ToInt16(no.SelectSingleNode("./setPerdido").InnerText);
        PontoFeito = Convert.ToInt16(no.SelectSingleNode("./pontoFeito").InnerText);
        PontoPerdido = Convert.ToInt16(no.SelectSingleNode("./pontoPerdido").InnerText);
    }

    public static TimeDados RetornaTimeDados(int _idParametro, string _caminhoParametro)
    {
        TimeDados _time = new TimeDados();
        XML xmlNew = new XML(_caminhoParametro + "teamsList.bin");
        xmlNew.LoadDecrypt();
        // Matches on idTime, not on the record id; if several entries share an idTime, the first
        // in document order is used. Id is set to the team id passed in, not to the stored record
        // id.
        XmlNode no = xmlNew.SelectSingleNode(string.Format("/listaTimesPai/listaTimes[idTime={0}]", _idParametro));
        _time.Id = _idParametro;
        _time.IdCampeonato = Convert.ToInt16(no.SelectSingleNode("./idCampeonato").InnerText);
        _time.IdTime = Convert.ToInt16(no.SelectSingleNode("./idTime").InnerText);
        _time.Nome = no.SelectSingleNode("./nome").InnerText;
        _time.Pontuacao = Convert.ToInt16(no.SelectSingleNode("./ponto").InnerText);
        _time.JogoVencido = Convert.ToInt16(no.SelectSingleNode("./jogoVencido").InnerText);
        _time.JogoPerdido = Convert.ToInt16(no.SelectSingleNode("./jogoPerdido").InnerText);
        _time.SetVencido = Convert.ToInt16(no.SelectSingleNode("./setVencido").InnerText);
        _time.SetPerdido = Convert.ToInt16(no.SelectSingleNode("./setPerdido").InnerText);
        _time.PontoFeito = Convert.ToInt16(no.SelectSingleNode("./pontoFeito").InnerText);
        _time.PontoPerdido = Convert.ToInt16(no.SelectSingleNode("./pontoPerdido").InnerText);
        return _time;
    }

    /// <summary>
    /// Returns true when this team ranks at or above the other, comparing game balance first, then
    /// set balance, then point balance. Example: games 5-2 and 4-1 both give 3, so set balance
    /// decides. A full tie returns true, so a.Maior(b) and b.Maior(a) are both true.
    /// </summary>
    public bool Maior(TimeDados _outroTime)
    {
        if (SaldoJogo() > _outroTime.SaldoJogo())
        {
            return true;
        }
        else if (SaldoJogo() < _outroTime.SaldoJogo())
        {
            return false;
        }
        else
        {
            if (SaldoSet() > _outroTime.SaldoSet())
            {
                return true;
            }
            else if (SaldoSet() < _outroTime.SaldoSet())
            {
                return false;
            }
            else
            {
                if (SaldoPontos() > _outroTime.SaldoPontos())
                {
                    return true;
                }
                else if (SaldoPontos() < _outroTime.SaldoPontos())
                {
                    return false;
                }
            }
        }
        return true;
    }

    public int SaldoJogo()
    {
        return JogoVencido - JogoPerdido;
    }

    public int SaldoSet()
    {
        return SetVencido - SetPerdido;
    }

    public int SaldoPontos()
    {
        return PontoFeito - PontoPerdido;
    }
}
