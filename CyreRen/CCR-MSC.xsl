<?xml version="1.0" encoding="UTF-8"?>
<!-- ASTM CCR document to HTML: title, header (date, from, to, purpose), table of contents, each
     section of the body with its entries (description, status, dates, values with units). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:a="urn:astm-org:CCR" exclude-result-prefixes="a">
  <xsl:output method="html" indent="yes" encoding="UTF-8"/>

  <xsl:template match="/">
    <xsl:apply-templates select="a:ContinuityOfCareRecord"/>
  </xsl:template>

  <xsl:template match="a:ContinuityOfCareRecord">
    <html>
      <head>
        <title>Continuity of Care Record</title>
        <style type="text/css">
body { color: #003366; background-color: #FFFFFF; font-family: Verdana, Tahoma, sans-serif; font-size: 11px; }
h1 { font-size: 12pt; font-weight: bold; text-align: center; width: 80%; } h2 { font-size: 11pt; font-weight: bold; } h3 { font-size: 10pt; font-weight: bold; }
table { width: 80%; } th { background-color: #ffd700; text-align: left; } tr { background-color: #ffffcc; } td { padding: 0.1cm 0.2cm; vertical-align: top; }
.header_table td.label { background-color: #3399ff; color: white; font-weight: bold; width: 20%; }
        </style>
      </head>
      <body>
        <h1>Continuity of Care Record</h1>
        <table class="header_table"><tbody>
          <tr><td class="label">Date Created:</td><td><xsl:apply-templates select="a:DateTime" mode="date"/></td></tr>
          <tr><td class="label">From:</td><td><xsl:for-each select="a:From/a:ActorLink"><xsl:call-template name="actor"><xsl:with-param name="id" select="a:ActorID"/></xsl:call-template><br/></xsl:for-each></td></tr>
          <xsl:if test="a:To">
            <tr><td class="label">To:</td><td><xsl:for-each select="a:To/a:ActorLink"><xsl:call-template name="actor"><xsl:with-param name="id" select="a:ActorID"/></xsl:call-template><br/></xsl:for-each></td></tr>
          </xsl:if>
          <tr><td class="label">Patient:</td><td><xsl:call-template name="actor"><xsl:with-param name="id" select="a:Patient/a:ActorID"/></xsl:call-template></td></tr>
          <tr><td class="label">Purpose:</td><td><xsl:value-of select="a:Purpose/a:Description/a:Text"/></td></tr>
        </tbody></table>
        <h2><a name="toc">Table of Contents</a></h2>
        <ul>
          <xsl:for-each select="a:Body/*"><li><a href="#{generate-id(.)}"><xsl:value-of select="local-name()"/></a></li></xsl:for-each>
        </ul>
        <hr align="left" color="teal" size="2" width="80%"/>
        <xsl:apply-templates select="a:Body/*"/>
      </body>
    </html>
  </xsl:template>

  <!-- A section: one row per entry -->
  <xsl:template match="a:Body/*">
    <h3><a name="{generate-id(.)}" href="#toc"><xsl:value-of select="local-name()"/></a></h3>
    <table border="1"><tbody>
      <tr><th>Description</th><th>Status</th><th>Date</th><th>Details</th></tr>
      <xsl:for-each select="*">
        <tr>
          <td><xsl:value-of select="a:Description/a:Text | a:Product/a:ProductName/a:Text | a:Type/a:Text[not(../../a:Description)]"/></td>
          <td><xsl:value-of select="a:Status/a:Text"/></td>
          <td><xsl:apply-templates select="a:DateTime[1]" mode="date"/></td>
          <td>
            <xsl:for-each select="a:Product/a:Strength"><xsl:call-template name="value"/><br/></xsl:for-each>
            <xsl:for-each select="a:Directions/a:Direction/a:Description/a:Text"><xsl:value-of select="."/><br/></xsl:for-each>
            <xsl:for-each select="a:Test"><xsl:value-of select="a:Description/a:Text"/>: <xsl:for-each select="a:TestResult"><xsl:call-template name="value"/></xsl:for-each><br/></xsl:for-each>
            <xsl:for-each select="a:Reaction/a:Description/a:Text"><xsl:value-of select="."/><br/></xsl:for-each>
          </td>
        </tr>
      </xsl:for-each>
    </tbody></table>
  </xsl:template>

  <!-- value and (units) -->
  <xsl:template name="value">
    <xsl:value-of select="a:Value"/>
    <xsl:if test="a:Units/a:Unit"><xsl:value-of select="concat(' (', a:Units/a:Unit, ')')"/></xsl:if>
  </xsl:template>

  <xsl:template match="*" mode="date">
    <xsl:variable name="t" select="a:ExactDateTime"/>
    <xsl:choose>
      <xsl:when test="contains($t, 'T')"><xsl:value-of select="concat(substring-before($t, 'T'), ' ', substring(substring-after($t, 'T'), 1, 5))"/></xsl:when>
      <xsl:when test="$t"><xsl:value-of select="$t"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="a:Type/a:Text"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- the display name of the actor with that ActorObjectID: person, organization or system, else the id -->
  <xsl:template name="actor">
    <xsl:param name="id"/>
    <xsl:variable name="actor" select="/a:ContinuityOfCareRecord/a:Actors/a:Actor[a:ActorObjectID = $id]"/>
    <xsl:choose>
      <xsl:when test="$actor/a:Person/a:Name/a:DisplayName"><xsl:value-of select="$actor/a:Person/a:Name/a:DisplayName"/></xsl:when>
      <xsl:when test="$actor/a:Person/a:Name/a:CurrentName">
        <xsl:for-each select="$actor/a:Person/a:Name/a:CurrentName"><xsl:value-of select="concat(a:Given, ' ', a:Middle, ' ', a:Family)"/></xsl:for-each>
      </xsl:when>
      <xsl:when test="$actor/a:Organization"><xsl:value-of select="$actor/a:Organization/a:Name"/></xsl:when>
      <xsl:when test="$actor/a:InformationSystem"><xsl:value-of select="concat($actor/a:InformationSystem/a:Name, ' ', $actor/a:InformationSystem/a:Version)"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="$id"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
