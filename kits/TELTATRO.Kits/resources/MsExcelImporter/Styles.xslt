<?xml version="1.0" encoding="utf-8"?>
<!-- The Excel import's workbook stylesheet: one class rule per cell style of the workbook (".s62"),
     with its font, fill, alignment and borders. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
  <xsl:output method="text" encoding="utf-8"/>

  <xsl:template match="/">
    <xsl:for-each select="//ss:Style[@ss:ID != 'Default']">
      <xsl:text>.</xsl:text><xsl:value-of select="@ss:ID"/><xsl:text>&#10;{&#10;</xsl:text>
      <xsl:for-each select="ss:Font">
        <xsl:if test="@ss:FontName">    font-family: <xsl:value-of select="@ss:FontName"/>;&#10;</xsl:if>
        <xsl:if test="@ss:Size">    font-size: <xsl:value-of select="@ss:Size"/>pt;&#10;</xsl:if>
        <xsl:if test="@ss:Color">    color: <xsl:value-of select="@ss:Color"/>;&#10;</xsl:if>
        <xsl:if test="@ss:Bold = '1'">    font-weight: bold;&#10;</xsl:if>
        <xsl:if test="@ss:Italic = '1'">    font-style: italic;&#10;</xsl:if>
        <xsl:if test="@ss:Underline">    text-decoration: underline;&#10;</xsl:if>
        <xsl:if test="@ss:StrikeThrough = '1'">    text-decoration: line-through;&#10;</xsl:if>
      </xsl:for-each>
      <xsl:if test="ss:Interior/@ss:Color">    background-color: <xsl:value-of select="ss:Interior/@ss:Color"/>;&#10;</xsl:if>
      <xsl:if test="ss:Alignment/@ss:Horizontal">    text-align: <xsl:value-of select="translate(ss:Alignment/@ss:Horizontal, 'CLRJ', 'clrj')"/>;&#10;</xsl:if>
      <xsl:for-each select="ss:Borders/ss:Border">
        <xsl:text>    border-</xsl:text><xsl:value-of select="translate(@ss:Position, 'BLRT', 'blrt')"/><xsl:text>: </xsl:text>
        <xsl:value-of select="@ss:Weight"/><xsl:text>px </xsl:text>
        <xsl:choose>
          <xsl:when test="@ss:LineStyle = 'Double'">double</xsl:when>
          <xsl:when test="@ss:LineStyle = 'Dot'">dotted</xsl:when>
          <xsl:when test="@ss:LineStyle = 'Dash'">dashed</xsl:when>
          <xsl:otherwise>solid</xsl:otherwise>
        </xsl:choose>
        <xsl:text> </xsl:text><xsl:value-of select="@ss:Color"/><xsl:text>;&#10;</xsl:text>
      </xsl:for-each>
      <xsl:text>}&#10;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
