using System;
using System.Xml;

public class Set
{
    private string _caminho;

    public Set() { }

    #region Propriedades

    public int Id
    {
        get;
        set;
    }

    public int IdJogo
    {
        get;
        set;
    }

    public int IdVencedor
    {
        get;
        set;
    }

    public int PontuacaoVencedor
    {
        get;
        set;
    }

    public int PontuacaoPerdedor
    {
        get;
        set;
    }

    public string Caminho
    {
        // Same rule as Jogo.Caminho: a folder with its trailing separator, to which "set.bin" is
        // added.
        set { _caminho = value + "set.bin"; }
        get { return _caminho; }
    }

    /// <summary>
    /// Método de gravação de registros no arquivo XML.
    /// </summary>
    /// <param name="_idJogo">Valor inteiro correspondente ao id do jogo na coluna.</param>
    /// <param name="_idVencedor">Valor inteiro correspondente ao id do time vencedor com base no id da coluna.</param>
    /// <param name="_pontosVencedor">Valor inteiro que é a quantidade de pontos que o vencedor fez</param>
    /// <param name="_pontosPerdedor">Valor inteiro que é a quantidade de pontos do time perdeu.</param>
    public void SalvaSet(int _idJogo, int _idVencedor, int _pontosVencedor, int _pontosPerdedor)
    {
        int tempId = FuncoesXml.RetornarMaiorId(Caminho, "set");

        XML NewXmlFile = new XML(Caminho);
        NewXmlFile.LoadDecrypt();

        XmlNode NewXmlNode = NewXmlFile.CreateElement("set");
        NewXmlNode.AppendChild(NewXmlFile.createElements("id", tempId));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idJogo", _idJogo));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idVencedor", _idVencedor));
        NewXmlNode.AppendChild(NewXmlFile.createElements("pontuacaoVencedor", _pontosVencedor));
        NewXmlNode.AppendChild(NewXmlFile.createElements("pontuacaoPerdedor", _pontosPerdedor));

        NewXmlFile.FirstChild.AppendChild(NewXmlNode);
        NewXmlFile.SaveEncrypt();
    }

    public void SalvaSet()
    {
        int tempId = FuncoesXml.RetornarMaiorId(Caminho, "set");

        XML NewXmlFile = new XML(Caminho);
        NewXmlFile.LoadDecrypt();

        XmlNode NewXmlNode = NewXmlFile.CreateElement("set");
        NewXmlNode.AppendChild(NewXmlFile.createElements("id", tempId));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idJogo", IdJogo));
        NewXmlNode.AppendChild(NewXmlFile.createElements("idVencedor", IdVencedor));
        NewXmlNode.AppendChild(NewXmlFile.createElements("pontuacaoVencedor", PontuacaoVencedor));
        NewXmlNode.AppendChild(NewXmlFile.createElements("pontuacaoPerdedor", PontuacaoPerdedor));

        NewXmlFile.FirstChild.AppendChild(NewXmlNode);
        NewXmlFile.SaveEncrypt();
    }

    /// <summary>
    /// Reads set.bin, decrypted through the XML class as SalvaSet writes it, under the "setPai"
    /// root. An id with no record leaves linha null and the next reads throw.
    /// </summary>
    public void Carrega(int _id)
    {
        XML xmlBase = new XML(Caminho);
        // A null resolver keeps the load from fetching external entities or DTDs.
        xmlBase.XmlResolver = null;
        xmlBase.LoadDecrypt();
        XmlNode linha = xmlBase.SelectSingleNode(string.Format("/setPai/set[id={0}]", _id));
        this.Id = _id;
        // Convert.ToInt16 limits these fields to values up to 32767.
        this.IdJogo = Convert.ToInt16(linha.SelectSingleNode("./idJogo").InnerText);
        this.IdVencedor = Convert.ToInt16(linha.SelectSingleNode("./idVencedor").InnerText);
        this.PontuacaoVencedor = Convert.ToInt16(linha.SelectSingleNode("./pontuacaoVencedor").InnerText);
        this.PontuacaoPerdedor = Convert.ToInt16(linha.SelectSingleNode("./pontuacaoPerdedor").InnerText);

    }

    #endregion

}
