<?xml version="1.0" encoding="UTF-8"?>
<!-- CDA/CCD document to HTML: title, header (document id, created), authors, table of contents,
     each section with its title and narrative block. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:n1="urn:hl7-org:v3"
    xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="n1 xsi">
  <xsl:output method="html" indent="yes" encoding="UTF-8"/>

  <xsl:variable name="title">
    <xsl:choose>
      <xsl:when test="/n1:ClinicalDocument/n1:title"><xsl:value-of select="/n1:ClinicalDocument/n1:title"/></xsl:when>
      <xsl:otherwise>Clinical Document</xsl:otherwise>
    </xsl:choose>
  </xsl:variable>

  <xsl:template match="/">
    <xsl:apply-templates select="n1:ClinicalDocument"/>
  </xsl:template>

  <xsl:template match="n1:ClinicalDocument">
    <html>
      <head>
        <title><xsl:value-of select="$title"/></title>
        <style type="text/css">
body { color: #003366; background-color: #FFFFFF; font-family: Verdana, Tahoma, sans-serif; font-size: 11px; }
h1 { font-size: 12pt; font-weight: bold; } h2 { font-size: 11pt; font-weight: bold; } h3 { font-size: 10pt; font-weight: bold; }
table { line-height: 10pt; width: 80%; } tr { background-color: #ccccff; } td { padding: 0.1cm 0.2cm; vertical-align: top; }
.h1center { font-size: 12pt; font-weight: bold; text-align: center; width: 80%; }
.header_table { border: 1pt inset #00008b; } .narr_table { width: 100%; } .narr_tr { background-color: #ffffcc; }
.narr_th { background-color: #ffd700; } .td_label { font-weight: bold; color: white; }
        </style>
      </head>
      <body>
        <h1 class="h1center"><xsl:value-of select="$title"/></h1>
        <table class="header_table"><tbody>
          <tr>
            <td width="20%" bgcolor="#3399ff"><span class="td_label">Document Id</span></td>
            <td width="80%"><xsl:apply-templates select="n1:id" mode="id"/></td>
          </tr>
          <tr>
            <td width="20%" bgcolor="#3399ff"><span class="td_label">Document Created:</span></td>
            <td width="80%"><xsl:apply-templates select="n1:effectiveTime" mode="date"/></td>
          </tr>
        </tbody></table>
        <table class="header_table"><tbody>
          <xsl:for-each select="n1:author/n1:assignedAuthor">
            <tr>
              <td width="20%" bgcolor="#3399ff"><span class="td_label">Author</span></td>
              <td width="80%">
                <xsl:choose>
                  <xsl:when test="n1:assignedPerson/n1:name">
                    <xsl:apply-templates select="n1:assignedPerson/n1:name" mode="name"/>
                    <xsl:if test="n1:representedOrganization">, <xsl:value-of select="n1:representedOrganization/n1:name"/></xsl:if>
                  </xsl:when>
                  <xsl:when test="n1:assignedAuthoringDevice/n1:softwareName"><xsl:value-of select="n1:assignedAuthoringDevice/n1:softwareName"/></xsl:when>
                  <xsl:when test="n1:representedOrganization"><xsl:value-of select="n1:representedOrganization/n1:name"/></xsl:when>
                  <xsl:otherwise><xsl:apply-templates select="n1:id" mode="id"/></xsl:otherwise>
                </xsl:choose>
              </td>
            </tr>
            <xsl:if test="n1:addr or n1:telecom">
              <tr>
                <td bgcolor="#3399ff"><span class="td_label">Contact info</span></td>
                <td>
                  <xsl:for-each select="n1:addr"><xsl:for-each select="*"><xsl:value-of select="."/><xsl:if test="position() != last()">, </xsl:if></xsl:for-each><br/></xsl:for-each>
                  <xsl:for-each select="n1:telecom"><xsl:value-of select="@value"/><br/></xsl:for-each>
                </td>
              </tr>
            </xsl:if>
          </xsl:for-each>
        </tbody></table>
        <h2><a name="toc">Table of Contents</a></h2>
        <ul>
          <xsl:for-each select="n1:component/n1:structuredBody/n1:component/n1:section/n1:title">
            <li><a href="#{generate-id(.)}"><xsl:value-of select="."/></a></li>
          </xsl:for-each>
        </ul>
        <hr align="left" color="teal" size="2" width="80%"/>
        <xsl:apply-templates select="n1:component/n1:structuredBody/n1:component/n1:section | n1:component/n1:nonXMLBody"/>
        <br/>
        <hr align="left" color="teal" size="2" width="80%"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="n1:id" mode="id">
    <xsl:value-of select="@extension"/><xsl:text> </xsl:text><xsl:value-of select="@root"/><br/>
  </xsl:template>

  <xsl:template match="*" mode="date">
    <xsl:variable name="v" select="@value"/>
    <xsl:value-of select="concat(substring($v, 1, 4), '-', substring($v, 5, 2), '-', substring($v, 7, 2))"/>
    <xsl:if test="string-length($v) &gt;= 12"><xsl:value-of select="concat(' ', substring($v, 9, 2), ':', substring($v, 11, 2))"/></xsl:if>
  </xsl:template>

  <xsl:template match="*" mode="name">
    <xsl:for-each select="n1:prefix | n1:given"><xsl:value-of select="."/><xsl:text> </xsl:text></xsl:for-each>
    <xsl:value-of select="n1:family"/><xsl:for-each select="n1:suffix">, <xsl:value-of select="."/></xsl:for-each>
  </xsl:template>

  <xsl:template match="n1:section">
    <h3><a name="{generate-id(n1:title)}" href="#toc"><xsl:value-of select="n1:title"/></a></h3>
    <xsl:apply-templates select="n1:text"/>
    <xsl:apply-templates select="n1:component/n1:section"/>
  </xsl:template>

  <xsl:template match="n1:nonXMLBody">
    <xsl:value-of select="n1:text"/>
  </xsl:template>

  <!-- the narrative block -->
  <xsl:template match="n1:text"><xsl:apply-templates/></xsl:template>
  <xsl:template match="n1:paragraph"><p><xsl:apply-templates/></p></xsl:template>
  <xsl:template match="n1:content"><span><xsl:apply-templates/></span></xsl:template>
  <xsl:template match="n1:br"><br/></xsl:template>
  <xsl:template match="n1:caption"><b><xsl:apply-templates/></b></xsl:template>
  <xsl:template match="n1:list[@listType='ordered']"><ol><xsl:apply-templates/></ol></xsl:template>
  <xsl:template match="n1:list"><ul><xsl:apply-templates/></ul></xsl:template>
  <xsl:template match="n1:item"><li><xsl:apply-templates/></li></xsl:template>
  <xsl:template match="n1:table"><table class="narr_table" border="1"><xsl:apply-templates/></table></xsl:template>
  <xsl:template match="n1:thead | n1:tbody | n1:tfoot | n1:td">
    <xsl:element name="{local-name()}"><xsl:apply-templates/></xsl:element>
  </xsl:template>
  <xsl:template match="n1:tr"><tr class="narr_tr"><xsl:apply-templates/></tr></xsl:template>
  <xsl:template match="n1:th"><th class="narr_th"><xsl:apply-templates/></th></xsl:template>
</xsl:stylesheet>
