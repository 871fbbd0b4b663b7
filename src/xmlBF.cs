/*
 * Holds an XML settings document in memory and writes it back to a file. The parameterless
 * constructor uses WindowConfig.xml in the application's startup folder: it loads the file when it
 * exists, and otherwise builds a default Config tree and saves it. GetNodeValue and SetNodeValue
 * take slash-separated node paths and call AddNode to create missing nodes down to the third
 * level, and SetNodeValue saves after each change. The other edit methods change only the
 * in-memory document; Save and Save(string) write it and then drop it, so a save must be the last
 * call on an instance.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Windows.Forms;

namespace CheckUpBF
{
    public class xmlBF
    {
        /// <summary>
        /// The path every save writes to. Either constructor sets it, and Save(string) replaces it.
        /// </summary>
        protected string strXmlFile;    //配置文件名称
        /// <summary>
        /// Only the parameterless constructor sets this.
        /// </summary>
        protected FileInfo file;
        


        /// <summary>
        /// Created when the field is initialized, so both constructors load into, or build on, the
        /// same empty document.
        /// </summary>
        protected XmlDocument objXmlDoc = new XmlDocument();    //Xml变量文件



        //构造函数，建立Xml文件对象
        //XmlFile：要建立Xml文件对象的文件路径＋文件名
        public xmlBF(string XmlFile)
        {
            //建立Xml文件
            try
            {
                // With no resolver, Load does not fetch external resources that the file refers
                // to, such as DTDs or external entities.
                objXmlDoc.XmlResolver = null;
                objXmlDoc.Load(XmlFile);
            }
            catch (System.Exception ex)
            {
                // A failed load reaches the caller, so no instance is created and strXmlFile is
                // never set.
                throw ex;
            }
            strXmlFile = XmlFile;
        }
        //不传值创建类对象时自动创建XML文件
        public xmlBF()
        {
            try
            {
                // Application.StartupPath is the folder of the running executable, and the file
                // name is joined to it with a backslash.
                strXmlFile = Application.StartupPath + "\\WindowConfig.xml";
                file = new FileInfo(strXmlFile);
                // EstablishXml runs only when the file is missing. A file that exists but is not
                // well-formed XML makes Load throw; it is not rebuilt.
                if (file.Exists)
                {
                    objXmlDoc.XmlResolver = null;
                    objXmlDoc.Load(strXmlFile);
                }
                else
                {
                    EstablishXml();
                }
  
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
           
           
        }

        /// <summary>
        /// 获取某个节点下的所有子节点
        /// </summary>
        /// <param name="XmlPathNode">节点路径</param>
        /// <returns></returns>
        public DataView GetData(string XmlPathNode)
        {
            DataSet xml = new DataSet();
            // SelectSingleNode returns null when the path matches nothing, so an unknown path
            // makes this line throw.
            StringReader stream = new StringReader(objXmlDoc.SelectSingleNode(XmlPathNode).OuterXml);
            xml.ReadXml(stream);
            // Tables[0] is the first table that ReadXml infers from the node's markup. If the
            // node's shape yields no table, this index fails.
            return xml.Tables[0].DefaultView;
        }
        public void Replace(string XmlPathNode, string Content)
        {
            // Setting InnerText on an element replaces all of its content, child elements
            // included, with plain text. The change stays in memory until a save.
            objXmlDoc.SelectSingleNode(XmlPathNode).InnerText = Content;
        }


       /// <summary>
       /// 删除子节点
       /// </summary>
       /// <param name="Node">要删除的子节点</param>
        public void Delete(string Node)
        {
            // The parent path is everything before the last slash, so
            // "Config/PrinterSetting/barcodeX" gives "Config/PrinterSetting". A path with no slash
            // makes LastIndexOf return -1, and Substring throws.
            string stemp = Node.Substring(0, Node.LastIndexOf("/"));
            // Both lookups use only the first node that each path matches.
            objXmlDoc.SelectSingleNode(stemp).RemoveChild(objXmlDoc.SelectSingleNode(Node));
        }


        //插入子节点和带数值的元素
        //MainNode：供插入子节点的父节点；ChildNode：要插入的子节点；
        //Element：子节点下的元素；Content：元素对应的数值
        public void InsertNode(string MainNode, string ChildNode, string Element, string Content)
        {
            XmlNode objRootNode;	//主节点
            XmlElement objElem;		//子节点

            //建立子节点
            objRootNode = objXmlDoc.SelectSingleNode(MainNode);
            // A new ChildNode element is always appended, even when one of that name already
            // exists, so repeated calls add duplicates. For example,
            // InsertNode("Config","A","B","1") adds <A><B>1</B></A> under the first Config.
            objElem = objXmlDoc.CreateElement(ChildNode);
            objRootNode.AppendChild(objElem);
            //在子节点下建立带数值的元素
            XmlElement objElem1 = objXmlDoc.CreateElement(Element);
            objElem1.InnerText = Content;
            objElem.AppendChild(objElem1);
        }


        //插入带值的子元素
        //MainNode：父元素；Element：欲插入的子元素；
        //Attrib=AttribContent：子元素属性="属性值"；Content：子元素的数值
        public void InsertElement(string MainNode, string Element, string Attrib, string AttribContent, string Content)
        {
            XmlNode objRootNode;
            XmlElement objElem;

            //插入带属性的子元素
            objRootNode = objXmlDoc.SelectSingleNode(MainNode);
            // The attribute and text are set before the element is appended as the last child of
            // the first matching node.
            objElem = objXmlDoc.CreateElement(Element);
            objElem.SetAttribute(Attrib, AttribContent);
            objElem.InnerText = Content;
            objRootNode.AppendChild(objElem);


        }
        //插入元素
        public void InsertElement(string MainNode, string Element, string Content)
        {
            XmlNodeList objNodeList;
            XmlElement objElem;

            // Every match is collected and the new element goes under the last one, unlike the
            // other insert methods. With no match, Count - 1 is -1 and the indexer fails.
            objNodeList = objXmlDoc.SelectNodes(MainNode);
            objElem = objXmlDoc.CreateElement(Element);
            objElem.InnerText = Content;
            objNodeList[objNodeList.Count - 1].AppendChild(objElem);
        }


        //插入配置文件的头部
        //MainNode：插入的节点
        //Content：插入的属性值
        public void InsertElement(string MainNode, bool AddXmlDeclaration)
        {
            XmlElement objRootNode;

            // Both branches build the same Patients root with a SystemMessager child. The only
            // difference is the declaration, with encoding gb2312 and standalone "yes".
            if (AddXmlDeclaration)
            {
                XmlDeclaration xmldecl;
                xmldecl = objXmlDoc.CreateXmlDeclaration("1.0", "gb2312", "yes");
                // PrependChild places the declaration before any nodes already in the document.
                objXmlDoc.PrependChild(xmldecl);

                //插入头部节点
                objRootNode = objXmlDoc.CreateElement("Patients");
                // An XmlDocument allows a single root element, so this append succeeds only on a
                // document that has no root element yet.
                objXmlDoc.AppendChild(objRootNode);

                //插入尾部节点
                XmlElement objRootNode1 = objXmlDoc.CreateElement("SystemMessager");
                objRootNode1.InnerText = "系统信息";
                objRootNode.AppendChild(objRootNode1);
            }
            else
            {
                //插入头部节点
                objRootNode = objXmlDoc.CreateElement("Patients");
                objXmlDoc.AppendChild(objRootNode);

                //插入尾部节点
                XmlElement objRootNode1 = objXmlDoc.CreateElement("SystemMessager");
                objRootNode1.InnerText = "系统信息";
                objRootNode.AppendChild(objRootNode1);
            }
        }

        //保存Xml文件对象
        //XmlFile:文件路径＋文件名称
        //在调用修改节点等方法后使用本方法进行保存
        public void Save()
        {

            try
            {
                // Writes the in-memory document to strXmlFile, the path given to the constructor
                // or to the last Save(string).
                objXmlDoc.Save(strXmlFile);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            // After this the instance has no document. Any later call that touches objXmlDoc
            // throws a NullReferenceException, including a second Save.
            objXmlDoc = null;
        }

        public void Save(string XmlFile)
        {
            // The path is replaced before the write. If the write fails, strXmlFile already points
            // to the new path and the document is kept.
            strXmlFile = XmlFile;
            try
            {
                objXmlDoc.Save(strXmlFile);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            objXmlDoc = null;

        }

        private void EstablishXml()  //建立Xml文件
        {
            try
            {
                // An XmlDeclaration node created with empty names; it is appended first so that it
                // comes before the root.
                XmlNode objRootNode = objXmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                objXmlDoc.AppendChild(objRootNode);
                // Config is the root and gets ten section elements in this order. Each section is
                // filled with its own empty child elements further down.
                XmlElement objRootNode1 = objXmlDoc.CreateElement("Config");
                objXmlDoc.AppendChild(objRootNode1);
                XmlElement objRootNode1_1 = objXmlDoc.CreateElement("WindowSetting");
                XmlElement objRootNode1_2 = objXmlDoc.CreateElement("PrinterSetting");
                XmlElement objRootNode1_3 = objXmlDoc.CreateElement("PaiDui");
                XmlElement objRootNode1_4 = objXmlDoc.CreateElement("FontSize");
                XmlElement objRootNode1_5 = objXmlDoc.CreateElement("IsShowTjlsjg");
                XmlElement objRootNode1_6 = objXmlDoc.CreateElement("Ygwx");
                XmlElement objRootNode1_7 = objXmlDoc.CreateElement("XueYa");
                XmlElement objRootNode1_8 = objXmlDoc.CreateElement("TzZS");
                XmlElement objRootNode1_9 = objXmlDoc.CreateElement("Form");
                XmlElement zydBack = objXmlDoc.CreateElement("zydBack");
                objRootNode1.AppendChild(objRootNode1_1);
                objRootNode1.AppendChild(objRootNode1_2);
                objRootNode1.AppendChild(objRootNode1_3);
                objRootNode1.AppendChild(objRootNode1_4);
                objRootNode1.AppendChild(objRootNode1_5);
                objRootNode1.AppendChild(objRootNode1_6);
                objRootNode1.AppendChild(objRootNode1_7);
                objRootNode1.AppendChild(objRootNode1_8);
                objRootNode1.AppendChild(objRootNode1_9);
                objRootNode1.AppendChild(zydBack);

                XmlElement objRootNode1_1_1 = objXmlDoc.CreateElement("Colour");

                //资源单打印机
                XmlElement objRootNode1_2_1 = objXmlDoc.CreateElement("zydPrinterName");
                //条形码打印机
                XmlElement objRootNode1_2_2 = objXmlDoc.CreateElement("txmPrinterName");
                //受检单打印机
                XmlElement objRootNode1_2_3 = objXmlDoc.CreateElement("sjPrinterName");
                //体检表打印机
                XmlElement objRootNode1_2_4 = objXmlDoc.CreateElement("tjPrinterName");
                //排片打印机
                XmlElement objRootNode1_2_5 = objXmlDoc.CreateElement("pjPrinterName");
                //双栏打印条形码
                XmlElement objRootNode1_2_6 = objXmlDoc.CreateElement("barcodeDoubleColPrint");
                //设置双栏条形码打印方式
                XmlElement objRootNode1_2_7 = objXmlDoc.CreateElement("barcodeDoubleColPrintPyl");
                //设置条码起始位置x
                XmlElement objRootNode1_2_8 = objXmlDoc.CreateElement("barcodeX");
                //设置条码起始位置y
                XmlElement objRootNode1_2_9 = objXmlDoc.CreateElement("barcodeY");
                //设置条码高度
                XmlElement objRootNode1_2_10 = objXmlDoc.CreateElement("barcodeH");
                //设置条码宽度
                XmlElement objRootNode1_2_11 = objXmlDoc.CreateElement("barcodeW");
                //设置条码组数
                XmlElement objRootNode1_2_12 = objXmlDoc.CreateElement("barcodeGroup");
                //设置打印机类型
                XmlElement objRootNode1_2_13 = objXmlDoc.CreateElement("barcodeStyle");

                XmlElement objRootNode1_3_1 = objXmlDoc.CreateElement("Department");

                XmlElement objRootNode1_4_1 = objXmlDoc.CreateElement("tjlr");

                XmlElement objRootNode1_4_2 = objXmlDoc.CreateElement("paiduichuangkou");

                XmlElement objRootNode1_4_3 = objXmlDoc.CreateElement("paiduitmd");

                XmlElement objRootNode1_4_4 = objXmlDoc.CreateElement("pdckleft");

                XmlElement objRootNode1_4_5 = objXmlDoc.CreateElement("pdcktop");

                XmlElement objRootNode1_5_1 = objXmlDoc.CreateElement("tjls");

                XmlElement objRootNode1_6_1 = objXmlDoc.CreateElement("yg135");

                XmlElement objRootNode1_6_2 = objXmlDoc.CreateElement("yg145");

                XmlElement objRootNode1_6_3 = objXmlDoc.CreateElement("yg245");

                XmlElement objRootNode1_6_4 = objXmlDoc.CreateElement("yg15");

                XmlElement objRootNode1_6_5 = objXmlDoc.CreateElement("yg25");

                XmlElement objRootNode1_6_6 = objXmlDoc.CreateElement("ygqy");

                XmlElement objRootNode1_7_1 = objXmlDoc.CreateElement("XyBpg");

                XmlElement objRootNode1_7_2 = objXmlDoc.CreateElement("dxy");

                XmlElement objRootNode1_7_3 = objXmlDoc.CreateElement("gxy1");

                XmlElement objRootNode1_7_4 = objXmlDoc.CreateElement("gxy2");

                XmlElement objRootNode1_7_5 = objXmlDoc.CreateElement("gxy3");

                XmlElement objRootNode1_8_1 = objXmlDoc.CreateElement("isAddtzzsValue");
                XmlElement objRootNode1_8_2 = objXmlDoc.CreateElement("feipang");
                XmlElement objRootNode1_8_3 = objXmlDoc.CreateElement("chaozhong");
                XmlElement objRootNode1_8_4 = objXmlDoc.CreateElement("jiaoqing");
                XmlElement objRootNode1_8_5 = objXmlDoc.CreateElement("jqz");
                XmlElement objRootNode1_8_6 = objXmlDoc.CreateElement("zcdown");
                XmlElement objRootNode1_8_7 = objXmlDoc.CreateElement("zcup");
                XmlElement objRootNode1_8_8 = objXmlDoc.CreateElement("fpz");
                // The name tjlr also appears under FontSize, so paths must include the section,
                // such as Config/FontSize/tjlr or Config/Form/tjlr.
                XmlElement objRootNode1_9_1 = objXmlDoc.CreateElement("tjlr");
                XmlElement objRootNode1_9_2 = objXmlDoc.CreateElement("zjlr");
                XmlElement objRootNode1_9_3 = objXmlDoc.CreateElement("grdj");
                XmlElement objRootNode1_9_4 = objXmlDoc.CreateElement("tjlrcfxj");
                XmlElement objRootNode1_9_5 = objXmlDoc.CreateElement("tjlrzjxj");
                XmlElement objRootNode1_9_6 = objXmlDoc.CreateElement("tjlrqxmmc");
                XmlElement IsAutoLost = objXmlDoc.CreateElement("IsAutoLost");

                objRootNode1_1.AppendChild(objRootNode1_1_1);

                objRootNode1_2.AppendChild(objRootNode1_2_1);
                objRootNode1_2.AppendChild(objRootNode1_2_2);
                objRootNode1_2.AppendChild(objRootNode1_2_3);
                objRootNode1_2.AppendChild(objRootNode1_2_4);
                objRootNode1_2.AppendChild(objRootNode1_2_5);
                objRootNode1_2.AppendChild(objRootNode1_2_6);
                objRootNode1_2.AppendChild(objRootNode1_2_7);
                objRootNode1_2.AppendChild(objRootNode1_2_8);
                objRootNode1_2.AppendChild(objRootNode1_2_9);
                objRootNode1_2.AppendChild(objRootNode1_2_10);
                objRootNode1_2.AppendChild(objRootNode1_2_11);
                objRootNode1_2.AppendChild(objRootNode1_2_12);
                objRootNode1_2.AppendChild(objRootNode1_2_13);

                objRootNode1_3.AppendChild(objRootNode1_3_1);

                objRootNode1_4.AppendChild(objRootNode1_4_1);
                objRootNode1_4.AppendChild(objRootNode1_4_2);
                objRootNode1_4.AppendChild(objRootNode1_4_3);
                objRootNode1_4.AppendChild(objRootNode1_4_4);
                objRootNode1_4.AppendChild(objRootNode1_4_5);

                objRootNode1_5.AppendChild(objRootNode1_5_1);

                objRootNode1_6.AppendChild(objRootNode1_6_1);
                objRootNode1_6.AppendChild(objRootNode1_6_2);
                objRootNode1_6.AppendChild(objRootNode1_6_3);
                objRootNode1_6.AppendChild(objRootNode1_6_4);
                objRootNode1_6.AppendChild(objRootNode1_6_5);
                objRootNode1_6.AppendChild(objRootNode1_6_6);

                objRootNode1_7.AppendChild(objRootNode1_7_1);
                objRootNode1_7.AppendChild(objRootNode1_7_2);
                objRootNode1_7.AppendChild(objRootNode1_7_3);
                objRootNode1_7.AppendChild(objRootNode1_7_4);
                objRootNode1_7.AppendChild(objRootNode1_7_5);

                objRootNode1_8.AppendChild(objRootNode1_8_1);
                objRootNode1_8.AppendChild(objRootNode1_8_2);
                objRootNode1_8.AppendChild(objRootNode1_8_3);
                objRootNode1_8.AppendChild(objRootNode1_8_4);
                objRootNode1_8.AppendChild(objRootNode1_8_5);
                objRootNode1_8.AppendChild(objRootNode1_8_6);
                objRootNode1_8.AppendChild(objRootNode1_8_7);
                objRootNode1_8.AppendChild(objRootNode1_8_8);

                objRootNode1_9.AppendChild(objRootNode1_9_1);
                objRootNode1_9.AppendChild(objRootNode1_9_2);
                objRootNode1_9.AppendChild(objRootNode1_9_3);
                objRootNode1_9.AppendChild(objRootNode1_9_4);
                objRootNode1_9.AppendChild(objRootNode1_9_5);
                objRootNode1_9.AppendChild(objRootNode1_9_6);

                zydBack.AppendChild(IsAutoLost);
                // The default tree is saved at once, so the parameterless constructor leaves the
                // file on disk even when no setting is changed.
                objXmlDoc.Save(strXmlFile);

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }



        //内部定义，判断并插入节点方法，插入完成后将文件保存并等待赋值
        private void AddNode(string load)
        {
            // AddNode edits only the in-memory document, except that the rebuild branch saves
            // through EstablishXml. SetNodeValue saves afterwards, but the call from GetNodeValue
            // leaves added nodes unsaved.
            try
            {
                string[] sXmlNodes;
                // "Config/PrinterSetting/barcodeX" splits into three parts. Only the first three
                // are checked, so a fourth or deeper part is never created.
                sXmlNodes = load.Split('/');
                for (int i = 0; i < sXmlNodes.Length; i++)
                {
                    XmlNodeList objNodeList;
                    // Step i checks the path made of the first i+1 parts and, when it matches
                    // nothing, creates the last part under the first node matched by the shorter
                    // path.
                    switch (i)
                    {
                        case 0:
                            objNodeList = objXmlDoc.SelectNodes(sXmlNodes[0]);
                            if (objNodeList.Count == 0)
                            {
                                // The file is deleted before EstablishXml runs, and EstablishXml
                                // appends to the current in-memory document rather than to a new
                                // one.
                                FileInfo f = new FileInfo(strXmlFile);
                                f.Delete();   //xml文件中缺少一级节点就重建xml文件

                                EstablishXml();
                                // Setting i past the end stops the loop, so the rebuilt file keeps
                                // the default layout alone.
                                i = sXmlNodes.Length;
                            }
                            break;
                        case 1:
                            objNodeList = objXmlDoc.SelectNodes(sXmlNodes[0] + "/" + sXmlNodes[1]);
                            if (objNodeList.Count == 0)
                            {
                                XmlElement objRootNode = objXmlDoc.CreateElement(sXmlNodes[1]);
                                // A missing second-level element is created under the first match
                                // of the first part, and the loop goes on to the third part.
                                objXmlDoc.SelectNodes(sXmlNodes[0])[0].AppendChild(objRootNode);	//如果插入的节点不存在就在根节点下直接插入
                            }
                            break;
                        case 2:
                            objNodeList = objXmlDoc.SelectNodes(sXmlNodes[0] + "/" + sXmlNodes[1] + "/" + sXmlNodes[2]);
                            if (objNodeList.Count == 0)
                            {
                                XmlElement objRootNode = objXmlDoc.CreateElement(sXmlNodes[2]);
                                objXmlDoc.SelectNodes(sXmlNodes[0] + "/" + sXmlNodes[1])[0].AppendChild(objRootNode);	//如果插入的节点不存在就在上级节点下直接插入
                                // Ends the loop after creating the third-level node. Parts beyond
                                // the third match no case in either event.
                                i = sXmlNodes.Length;
                            }
                            break;
                    }
                }


            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置节点的值并保存
        /// </summary>
        /// <param name="load">节点</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public int SetNodeValue(string load, string value)
        {

            try
            {
                // An empty path skips AddNode, reaches SelectSingleNode and fails, so the method
                // returns 0.
                if ("" != load)
                {
                    AddNode(load);
                }

                // After AddNode, a path of up to three parts resolves. For example,
                // SetNodeValue("Config/PrinterSetting/barcodeX","10") stores "10", saves and
                // returns 1. A longer path whose last node is missing gets null here and fails,
                // and the method returns 0.
                objXmlDoc.SelectSingleNode(load).InnerText = value;
                objXmlDoc.Save(strXmlFile);
                return 1;
            }
            catch (System.Exception)
            {
                // Every exception, including a failed save, becomes 0, and its details are not
                // passed on.
                return 0;
            }
        }
        /// <summary>
        /// 获取节点的值
        /// </summary>
        /// <param name="load">节点</param>
        /// <returns></returns>
        public string GetNodeValue(string load)
        {
            try
            {


                if ("" != load)
                {
                    // A path that matches nothing has its nodes created, but not saved, and gives
                    // "". Asking again for the same path then finds the new empty node and still
                    // returns "".
                    if (objXmlDoc.SelectNodes(load).Count != 0)
                    {
                        return objXmlDoc.SelectSingleNode(load).InnerText;
                    }
                    else
                    {
                        AddNode(load);
                        return "";
                    }

                }
                else
                {
                    return "";
                }

            }
            catch (System.Exception)
            {
                // Failures such as an invalid path, or an instance already released by Save, also
                // return "", so they look the same as a missing or empty node.
                return "";
            }
        }


    }
}
