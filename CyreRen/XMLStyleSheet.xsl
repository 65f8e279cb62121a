<?xml version="1.0" encoding="UTF-8"?>
<!-- Any XML document to HTML that shows the source XML as text: tags, attributes, text and
     comments, indented by depth. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="no" encoding="UTF-8"/>

  <xsl:template match="/">
    <html>
      <head><title>XML</title>
        <style type="text/css">body { font-family: Courier New, monospace; font-size: 11px; } .t { color: #990000; } .a { color: #ff0000; } .v { color: #0000ff; } .c { color: #888888; }</style>
      </head>
      <body><pre><xsl:apply-templates select="processing-instruction() | comment() | *"/></pre></body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <xsl:param name="indent" select="''"/>
    <xsl:value-of select="$indent"/><span class="t">&lt;<xsl:value-of select="name()"/></span>
    <xsl:for-each select="@*"><xsl:text> </xsl:text><span class="a"><xsl:value-of select="name()"/></span>="<span class="v"><xsl:value-of select="."/></span>"</xsl:for-each>
    <xsl:choose>
      <xsl:when test="not(node())"><span class="t">/&gt;</span><xsl:text>&#10;</xsl:text></xsl:when>
      <xsl:when test="not(*) and not(comment())">
        <span class="t">&gt;</span><xsl:value-of select="."/><span class="t">&lt;/<xsl:value-of select="name()"/>&gt;</span><xsl:text>&#10;</xsl:text>
      </xsl:when>
      <xsl:otherwise>
        <span class="t">&gt;</span><xsl:text>&#10;</xsl:text>
        <xsl:apply-templates select="* | comment() | text()[normalize-space()]">
          <xsl:with-param name="indent" select="concat($indent, '  ')"/>
        </xsl:apply-templates>
        <xsl:value-of select="$indent"/><span class="t">&lt;/<xsl:value-of select="name()"/>&gt;</span><xsl:text>&#10;</xsl:text>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="text()">
    <xsl:param name="indent" select="''"/>
    <xsl:value-of select="concat($indent, normalize-space())"/><xsl:text>&#10;</xsl:text>
  </xsl:template>

  <xsl:template match="comment()">
    <xsl:param name="indent" select="''"/>
    <span class="c"><xsl:value-of select="concat($indent, '&lt;!--', ., '--&gt;')"/></span><xsl:text>&#10;</xsl:text>
  </xsl:template>

  <xsl:template match="processing-instruction()">
    <span class="c">&lt;?<xsl:value-of select="concat(name(), ' ', .)"/>?&gt;</span><xsl:text>&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
