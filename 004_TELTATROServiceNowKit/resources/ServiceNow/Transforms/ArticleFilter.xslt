<?xml version="1.0" encoding="utf-8"?>
<!--
  The body of a ServiceNow article from a topic: the topic's body as plain HTML (elements without
  namespace, product elements unwrapped, product attributes dropped). Every href and src is handed
  to the extension object bound to urn:snt: Register(link) sees it first (false drops the
  attribute), PatchUrl(link) gives the address written.
-->
<xsl:stylesheet version="1.0"
                xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:snt="urn:snt"
                exclude-result-prefixes="snt">
  <xsl:output method="xml" omit-xml-declaration="yes" encoding="utf-8" indent="no"/>

  <xsl:template match="/">
    <html>
      <body>
        <xsl:apply-templates select="(//*[local-name()='body'])[1]/node()"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*[namespace-uri()='' or namespace-uri()='http://www.w3.org/1999/xhtml']">
    <xsl:element name="{local-name()}">
      <xsl:apply-templates select="@*|node()"/>
    </xsl:element>
  </xsl:template>

  <xsl:template match="*">
    <xsl:apply-templates select="node()"/>
  </xsl:template>

  <xsl:template match="@href|@src" priority="1">
    <xsl:if test="snt:Register(string(.))">
      <xsl:attribute name="{local-name()}">
        <xsl:value-of select="snt:PatchUrl(string(.))"/>
      </xsl:attribute>
    </xsl:if>
  </xsl:template>

  <xsl:template match="@*[namespace-uri()='']">
    <xsl:attribute name="{local-name()}">
      <xsl:value-of select="."/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="@*"/>

  <xsl:template match="text()|comment()">
    <xsl:copy/>
  </xsl:template>
</xsl:stylesheet>
